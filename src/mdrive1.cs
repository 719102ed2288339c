/*
 * Runs the vehicle's per-player physics from a controllerSystem found on mCam: steering, ground
 * thrust and camera-relative air torques read its HorizInput and VertInput. Each FixedUpdate
 * decides grounding from wheel contacts, applies ground or air handling, clamps speed to SpeedMin
 * + timeadd + boostMotor and sets the centre of mass. Start stores the spawn pose for ResetPos and
 * offsets the engine audio by player number. Rumble feeds the controller, and WaitToPlaceHat waits
 * for cSystem before setting up the hat.
 */
using UnityEngine;
using System.Collections;

public class mdrive1 : MonoBehaviour {
	
	public float Motor = 5f;
	public float speed;
	public bool Controllable = true;
	Vector3 prevVel;
	Transform prevTrans;
	private bool onGround = true;
	public bool IsOnGround {
		get {
			return onGround;	
		}
	}
	
	public Vector3 GroundCenterOfMass;
	public Vector3 AirCenterOfMass = new Vector3(0, -0.2f, 0.2f);
	
	public float TurnHelper = 1.2f;
	private float SpeedLimit = 50f;
	public float AirControl = 1.4f;
	public float divStability = 50f;
	public float MySpeed = 50f;
	public float SpeedMin = 50f;
	public GUIText gui;
	public GameObject AheadCollider;
	public ArrayList tires;
	
	public bool InitForward = true;
	public bool counterweight;
	public float boostMotor;
	
	Vector3 addin = Vector3.zero;
	Vector3 com = Vector3.zero;
	
	public float turnLimit = 20;
	
	/// <summary>
	/// Grows by half a unit per second of play, raising the cap.
	/// </summary>
	private float timeadd;
	
	public bool SoftTurn;
	
	public controllerSystem cSystem;
	public Camera mCam;
	
	Vector3 initPos;
	Quaternion initRot;
	
	public float turnHelpRate;
	
	public Transform attachment;
	
	public Hatter hatter;
	
	void Awake () {
		
		
	}
	void Start () {
		
		com = GroundCenterOfMass;
		
		if (InitForward)
			rigidbody.velocity = transform.forward*50;
		prevTrans = transform;
		prevVel = rigidbody.velocity;
		
		tires = new ArrayList();
		
		foreach (Transform t in transform)
		{
			if (t.gameObject.name == "BusTire")
			{
				tires.Add(t);
			}
		}
		
		
		if (counterweight)
		{
			turnLimit = 15;
			AirControl = 1.8f;
			
			AirCenterOfMass += Vector3.down;
		}
		
		// mCam must carry a controllerSystem, since FixedUpdate and Start both read cSystem
		// without a null check.
		cSystem = mCam.gameObject.GetComponent<controllerSystem>();
		
		initPos = transform.position;
		initRot = transform.rotation;
		
		// Starts the engine loop at (PNumber - 1)/4 of its length: player 1 at 0, player 3 at
		// half.
		audio.time = (cSystem.PNumber - 1)/4f * audio.clip.length;
		
	}
	
	void FixedUpdate () {
		
		float spd = rigidbody.velocity.magnitude;
		ArrayList WheelsArr = new ArrayList(GetComponentsInChildren<WheelCollider>());
		onGround = true;
		
		int counter = 0;
		
		WheelCollider wc;
		
		float targetAngle;
		float deltaAngle;
		
		for (int i0 = 0; i0 < WheelsArr.Count; i0++)
		{
			wc = WheelsArr[i0] as WheelCollider;
			if (wc.CompareTag("turnWheel") && Controllable)
			{
				
				
				if (SoftTurn)
				{
					// Moves a tenth of the way to turnLimit * HorizInput each step.
					targetAngle = turnLimit * cSystem.HorizInput;
					deltaAngle = targetAngle - wc.steerAngle;
					
					if (wc.steerAngle < targetAngle)
						wc.steerAngle += deltaAngle/10; 
					else if (wc.steerAngle > targetAngle)
						wc.steerAngle += deltaAngle/10;
						
				} else {
					
					wc.steerAngle = turnLimit * cSystem.HorizInput;
					
				}
				
			}
				
			
			if (wc.isGrounded) counter ++;
			
			wc.motorTorque = Motor;
		}
		
		// Fewer than two grounded wheels counts as airborne.
		if (counter < 2)
			onGround = false;
		
		SoftTurn = false;
		
		if (onGround)
		{
			// Landing after an airborne step clears boost.
			if (gameObject.name == "busAIR")
			{
				boostMotor = 0;
			}
			
			gameObject.name = "busGROUND";
			
			if (rigidbody.velocity.magnitude < SpeedLimit)
				rigidbody.velocity += transform.forward * 2;
				
			if (boostMotor > 0)
			{
				boostMotor -= 0.05f;
			}
				
			com = GroundCenterOfMass;
			
			if (Controllable)
			{
			float TurnHelperA = TurnHelper + turnHelpRate * MySpeed;
			
			// Forward thrust grows with the absolute steering input and last step's speed.
			rigidbody.AddRelativeForce(Vector3.forward * Mathf.Abs(cSystem.HorizInput * TurnHelperA * speed));
			}
			
			if (counterweight)
			{
				float xdot = Vector3.Dot(Vector3.up, transform.right);
				
				// At MySpeed 60 and SpeedMin 50 the local centre of mass is 2.63 down; the
				// righting force here uses 24000.
				com = (2.6f + 0.003f * (MySpeed - SpeedMin)) * Vector3.down;
				
				rigidbody.AddForceAtPosition(transform.right*xdot*24000, transform.position + transform.up);
			}
			
		} else
		{
			
			addin = Vector3.zero;
			
			float divSt = spd / divStability;
			
			if (Controllable)
			{
			// The torques are about mCam's axes, so each player's pitch and roll follow their own
			// view.
			rigidbody.AddTorque(divSt * AirControl * speed * mCam.transform.TransformDirection(Vector3.back) * cSystem.HorizInput);
			rigidbody.AddTorque(divSt * AirControl * speed * mCam.transform.TransformDirection(Vector3.right) * cSystem.VertInput);
			}
			
			// Eases com toward the air target by fixedDeltaTime of the gap each step.
			com = Vector3.Lerp(com, AirCenterOfMass, Time.fixedDeltaTime);
			gameObject.name = "busAIR";
		}
		
		// Reset, then offset by one step's travel, so the collider leads the body.
		AheadCollider.transform.localPosition = Vector3.zero;
		AheadCollider.transform.position += rigidbody.velocity * Time.fixedDeltaTime;
		
		prevVel = rigidbody.velocity;
		
		
		if (spd > SpeedLimit)
		{
			rigidbody.velocity = rigidbody.velocity.normalized * SpeedLimit;
		}	
		
		// For example, SpeedMin 50, timeadd 4 and boost 0 give a cap of 54.
		SpeedLimit = timeadd + SpeedMin + boostMotor;
		timeadd += Time.deltaTime/2.0f;//time increasing method here
		
		foreach(Transform t in tires)
		{
			t.Rotate(Vector3.forward * spd);
		}
		
		MySpeed = rigidbody.velocity.magnitude;
		
		// Pitch is 1 plus (MySpeed - SpeedMin)/200 on the ground and 0.8 in the air.
		if (IsOnGround)
		audio.pitch = (MySpeed - SpeedMin)/200f + 1;
		else
			audio.pitch = 0.8f;
		
		rigidbody.centerOfMass = com + addin;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		
		Gizmos.DrawSphere(transform.TransformPoint(rigidbody.centerOfMass), 0.8f);
	}
	
	void OnCollisionEnter(Collision other)
	{
		// Each qualifying rigidbody gets PlayerObj once and adds 5 through fare.main; there is no
		// kinematic branch here.
		if (!(other.gameObject.CompareTag("Destroyable") || other.gameObject.GetComponent<PlayerObj>() != null || other.rigidbody == null))
		{
			other.gameObject.AddComponent<PlayerObj>();
			
			fare.main.AddFair(5);
		} 
	}
	
	public void Rumble(float f)
	{
		// Adds the raw amount to the controller's rumble without clamping.
		cSystem.rumble += f;
	}
	
	/// <summary>
	/// Restores the spawn pose, places any attachment 15 units behind, stops spin and relaunches at
	/// 50 along forward.
	/// </summary>
	public void ResetPos()
	{
		transform.position = initPos;
		
		transform.rotation = initRot;
		
		if (attachment != null)
		{
			attachment.position = transform.position + transform.forward * -15;
			attachment.rotation = initRot;
		}
		
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.velocity = transform.forward * 50f;
	}
	
	public void WaitToPlaceHat()
	{
		StartCoroutine(hatWaiter());
	}
	
	/// <summary>
	/// Polls once per frame until cSystem is set, then passes its configVal to the hatter.
	/// </summary>
	IEnumerator hatWaiter()
	{
		while (cSystem == null)
			yield return null;
		
		hatter.SetUpMultiHat(cSystem.configVal);
	}
}
