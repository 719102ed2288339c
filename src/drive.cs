/*
 * Drives a wheeled rigidbody from the keyboard axes, with all physics done in FixedUpdate. Each
 * step steers the tagged wheels, sets the motor torque on every wheel, and counts grounded wheel
 * colliders to decide onGround. On the ground it pushes the body forward and uses the ground
 * centre of mass; in the air it applies camera-relative torques and eases the centre of mass
 * toward AirCenterOfMass. The speed cap is rebuilt each step from SpeedMin, timeadd (which grows
 * over time) and boostMotor (which drains while grounded), and the object's name switches between
 * "busGROUND" and "busAIR" to mark the state.
 */
using UnityEngine;
using System.Collections;

public class drive : MonoBehaviour {
	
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
		set {
			onGround = value;
		}
	}
	
	public Vector3 GroundCenterOfMass;
	public Vector3 AirCenterOfMass = new Vector3(0, -0.2f, 0.2f);
	
	public float TurnHelper = 1.2f;
	/// <summary>
	/// Only FixedUpdate writes this, as timeadd + SpeedMin + boostMotor, so SetSpeedLimit reaches
	/// it through SpeedMin on the next step.
	/// </summary>
	private float SpeedLimit = 50f;
	public float SpeedMin = 50f;
	public float AirControl = 1.4f;
	public float divStability = 50f;
	public float MySpeed = 50f;
	public float SLimit {
		get {
			return SpeedLimit;
		}
	}
	public GUIText gui;
	public GameObject AheadCollider;
	public ArrayList tires;
	
	public bool InitForward = true;
	public bool counterweight;
	public float boostMotor;
	
	/// <summary>
	/// com is the centre-of-mass target and addin an offset; FixedUpdate sums them into
	/// rigidbody.centerOfMass as its last step.
	/// </summary>
	Vector3 addin = Vector3.zero;
	Vector3 com = Vector3.zero;
	
	public float turnLimit = 20;
	
	public bool controllingAudio = true;
	
	/// <summary>
	/// Grows by Time.deltaTime * SpeedRate per physics step, so with SpeedRate 0.5 the cap rises by
	/// about 0.5 for each second of play.
	/// </summary>
	public float timeadd;
	public float SpeedRate = 0.5f;
	
	public bool SoftTurn;
	public float turnHelpRate;
	
	public Hatter hatter;
	
	void Awake () {
		
		
	}
	void Start () {
		
		com = GroundCenterOfMass;
		
		// Launches the body at 50 units/s along its forward axis.
		if (InitForward)
			rigidbody.velocity = transform.forward*50;
		prevTrans = transform;
		prevVel = rigidbody.velocity;
		
		tires = new ArrayList();
		
		// Only direct children named "BusTire" are collected, for the visual spin done each step.
		foreach (Transform t in transform)
		{
			if (t.gameObject.name == "BusTire")
			{
				tires.Add(t);
			}
		}
		
		
		// Counterweight lowers steering to 15 degrees, raises air control and moves the air centre
		// of mass one unit lower.
		if (counterweight)
		{
			turnLimit = 15;
			AirControl = 1.8f;
			
			AirCenterOfMass += Vector3.down;
		}
		
		Debug.Log("STARTED!");
	}
	
	/// <summary>
	/// Counts grounded steps spent nearly stopped and resets to 0 whenever airborne; starting at
	/// 100 means a stall before any airtime is kicked out at once.
	/// </summary>
	float pushout = 100;
	
	void FixedUpdate () {
		// Adding 0 only lets rumblef decay by one fixed step.
		Rumble(0);
		
		float spd = rigidbody.velocity.magnitude;
		ArrayList WheelsArr = new ArrayList(GetComponentsInChildren<WheelCollider>());
		onGround = true;
		
		int counter = 0;
		
		WheelCollider wc;
		
		float targetAngle;
		float deltaAngle;
		
		// Only wheels tagged "turnWheel" steer, and only while Controllable; every wheel gets
		// Motor torque and counts toward grounding.
		for (int i0 = 0; i0 < WheelsArr.Count; i0++)
		{
			wc = WheelsArr[i0] as WheelCollider;
			if (wc.CompareTag("turnWheel") && Controllable)
			{
				if (SoftTurn)
				{
					// Moves a tenth of the way to the target each step: with turnLimit 20 and full
					// input, the angle goes 0, 2, 3.8, 5.42 and so on.
					targetAngle = turnLimit * Input.GetAxis("Horizontal");
					deltaAngle = targetAngle - wc.steerAngle;
					
					if (wc.steerAngle < targetAngle)
						wc.steerAngle += deltaAngle/10; 
					else if (wc.steerAngle > targetAngle)
						wc.steerAngle += deltaAngle/10; 
				} else {
					wc.steerAngle = turnLimit * Input.GetAxis("Horizontal");
				}
			}
			
			if (wc.isGrounded) counter ++;
			
			wc.motorTorque = Motor;
		}
		
		// Fewer than two grounded wheels counts as airborne, so a single touching wheel does not
		// restore ground handling.
		if (counter < 2)
			onGround = false;
		
		// SoftTurn is cleared every step, so smoothed steering applies only when it is set again
		// before the next step.
		SoftTurn = false;
		
		if (onGround)
		{
			// A "busAIR" name here means the previous step was airborne, so landing clears any
			// boost.
			if (gameObject.name == "busAIR")
			{
				boostMotor = 0;
			}
			
			gameObject.name = "busGROUND";
			
			if (rigidbody.velocity.magnitude < SpeedLimit)
				rigidbody.velocity += transform.forward * 2;
				
			// Drains by 0.05 per grounded step, so a boost of 5 lasts 100 steps.
			if (boostMotor > 0)
			{
				boostMotor -= 0.05f;
			}
				
			com = GroundCenterOfMass;
			
			if (Controllable)
			{
			// The helper scales with last step's speed and thrusts forward by the absolute
			// horizontal input, so steering either way adds drive.
			float TurnHelperA = TurnHelper + turnHelpRate * MySpeed;
			
			rigidbody.AddRelativeForce(Vector3.forward * Mathf.Abs(Input.GetAxis("Horizontal") * TurnHelperA * speed));
			}
			if (counterweight)
			{
				// xdot is the world-up component of the right axis: 0 when level, growing with
				// roll, and it scales the side force below.
				float xdot = Vector3.Dot(Vector3.up, transform.right);
				
				// Local offset 2.6 down plus 0.003 per unit above SpeedMin: at MySpeed 60 and
				// SpeedMin 50 it is 2.63 down.
				com = (2.6f + 0.003f * (MySpeed - SpeedMin)) * Vector3.down;
				
				rigidbody.AddForceAtPosition(transform.right*xdot*28000, transform.position + transform.up);
			}
			
			if (spd < 3)
			{
				if (pushout < 10)
				{
					pushout ++;
				}
				else
				{
					// Once pushout has reached 10, each further stalled step kicks the body up and
					// back and spins it about its right axis.
					rigidbody.velocity += (transform.up - transform.forward)*5;
					
					rigidbody.angularVelocity -= transform.right * 200;
				}
			}
		} else
		{
			
			addin = Vector3.zero;
			
			// The air torque scales with speed: spd 100 over divStability 50 gives 2.
			float divSt = spd / divStability;
			
			if (Controllable)
			{
			// The torques are about the camera's back and right axes, so horizontal input rolls
			// and vertical input pitches relative to the view, not the body.
			rigidbody.AddTorque(divSt * AirControl * speed * Camera.main.transform.TransformDirection(Vector3.back) * Input.GetAxis("Horizontal"));
			rigidbody.AddTorque(divSt * AirControl * speed * Camera.main.transform.TransformDirection(Vector3.right) * Input.GetAxis("Vertical"));
			}
			
			// Moves com by the fraction fixedDeltaTime of the remaining gap each step (2% at a
			// 0.02 s step), so it shifts gradually.
			com = Vector3.Lerp(com, AirCenterOfMass, Time.fixedDeltaTime);
			gameObject.name = "busAIR";
			pushout = 0;
		}
		
		// Resetting to the parent origin first keeps the offset from accumulating; the collider
		// then sits one step's travel ahead.
		AheadCollider.transform.localPosition = Vector3.zero;
		AheadCollider.transform.position += rigidbody.velocity * Time.fixedDeltaTime;
		
		prevVel = rigidbody.velocity;
		
		// Fire2 reloads the current level and Fire1 loads the last world; both are ignored while
		// paused or not Controllable.
		if (Controllable && Time.timeScale != 0 && InputP.GetButton("Fire2"))
		{
			Application.LoadLevel(Application.loadedLevelName);
		}
		if (Controllable && Time.timeScale != 0 && InputP.GetButton("Fire1"))
		{
			Application.LoadLevel(ProgressController.WorldName(ProgressController.LastWorld));
		}
		
		// The clamp uses the speed from the start of the step and last step's cap.
		if (spd > SpeedLimit)
		{
			rigidbody.velocity = rigidbody.velocity.normalized * SpeedLimit;
		}	
		
		// For example, SpeedMin 50, timeadd 10 and boost 5 give a cap of 65.
		SpeedLimit = timeadd + SpeedMin + boostMotor;
		timeadd += Time.deltaTime * SpeedRate;//time increasing method here
		
		foreach(Transform t in tires)
		{
			t.Rotate(Vector3.forward * spd);
		}
		
		MySpeed = rigidbody.velocity.magnitude;
		
		// Pitch rises by 1 per 200 units above SpeedMin: 70 against 50 gives 1.1. It is fixed at
		// 0.8 in the air.
		if (IsOnGround && controllingAudio)
		audio.pitch = (MySpeed - SpeedMin)/200f + 1;
		else if (controllingAudio)
			audio.pitch = 0.8f;
		
		rigidbody.centerOfMass = com + addin;
	}
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		
		Gizmos.DrawSphere(transform.TransformPoint(rigidbody.centerOfMass), 0.8f);
	}
	
	
	
	/// <summary>
	/// Scales f by the headroom 1 - rumblef and clamps to [0,1] before decaying. For example,
	/// rumblef 0.5 with f 1 adds 0.5 to reach 1, then drops to 0.98 at a 0.02 s step.
	/// </summary>
	public void Rumble(float f)
	{
		f *= 1 - rumblef;
		rumblef += f;
		if (rumblef > 1)
			rumblef = 1;
		if (rumblef < 0)
			rumblef = 0;
		rumblef -= Time.fixedDeltaTime;
	}
	
	float rumblef = 0;
	
	void OnCollisionEnter(Collision other)
	{
		// A body with a rigidbody, not tagged "Destroyable" and lacking PlayerObj, gets one added
		// and calls AddFair(5), so each body counts once. Otherwise, kinematic bodies not tagged
		// "NoDestroy" become dynamic.
		if (!(other.gameObject.CompareTag("Destroyable") || other.gameObject.GetComponent<PlayerObj>() != null || other.rigidbody == null))
		{
			other.gameObject.AddComponent<PlayerObj>();
			
			fare.main.AddFair(5);
		} else if (other.rigidbody != null)
		{
			if (other.rigidbody.isKinematic)
			{
				if (other.gameObject.tag != "NoDestroy")
					other.rigidbody.isKinematic = false;
			}
		}
	}
	
	void OnDestroy()
	{
		// The large negative value drives rumblef to the 0 clamp.
		Rumble(-100);
	}
	
	public float GetMinimumSpeed()
	{
		// Leaves out boostMotor, unlike the cap.
		return SpeedMin + timeadd;
	}
	
	public void SetSpeedLimit(float f)
	{
		// Sets SpeedMin; the cap follows on the next FixedUpdate.
		SpeedMin = f;
	}
}
