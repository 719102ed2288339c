/*
 * Scores airborne rotation tricks for the bus that the main camera's cam script targets. In the
 * air, deltaAdd adds each frame's rotation into drote and tracks per-axis peaks in maxrote.
 * Pulling back 45 degrees from a peak counts as a reversal and scores the rotation so far. On
 * landing with over 180 degrees, GetTrix names the tricks and adds to cash and combo. After 1.5
 * seconds on the ground, combo times cash is paid.
 */
using UnityEngine;

public class tricks : MonoBehaviour {
	
	private drive bus;
	
	/// <summary>
	/// Degrees rotated on each bus-local axis since takeoff or the last reversal.
	/// </summary>
	private Vector3 drote;
	
	/// <summary>
	/// Signed drote value with the largest magnitude reached on each axis, used to detect
	/// reversals.
	/// </summary>
	private Vector3 maxrote;
	
	private bool onGround = true;
	
	private TextMesh tm;
	private int tempctr;
	
	private Quaternion prevRot;
	
	private float dtime;
	
	private int combo = 0;
	private int cash = 0;
	
	public TextMesh combotime;
	public TextMesh monie;
	
	private int speedbonus;
	
	/// <summary>
	/// False until a trick name is written after a payout, so the first name gets no leading line
	/// break.
	/// </summary>
	private bool didfirst = false;
	
	void Start () {
		drote = new Vector3(0,0,0);
		maxrote = new Vector3(0,0,0);
		
		tm = GetComponent<TextMesh>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(bus == null)
		{
			// Until the camera has a target, Update returns early and nothing is tracked.
			Transform t = Camera.main.GetComponent<cam>().target;
			if(t != null)
			{
				bus = t.GetComponent<drive>();
			}
			else {return;}
		}
		
		// The bonus is the speed divided by ten and is never below 1. For example, MySpeed 47
		// gives 4, and 5 gives 1.
		speedbonus = (int) bus.MySpeed / 10;
		if(speedbonus < 1)
			speedbonus = 1;
		
		if(onGround)
		{
			if(!bus.IsOnGround)
			{
				onGround = false;
				drote = new Vector3(0,0,0);
				prevRot = bus.transform.rotation;
				dtime = 0;
			}
			else if(dtime > 1.5f)
			{
				// Payout is combo times cash; for example, two tricks totalling 300 pay 600.
				fare.main.AddFair(combo * cash);
				
				tm.text = string.Empty;
				
				combo = 0;
				combotime.text = string.Empty;
				monie.text = string.Empty;
				cash = 0;
				didfirst = false;
			}
			else
			{
				dtime += Time.deltaTime;
			}
			
		}
		else
		{
			if(bus.IsOnGround)
			{
				onGround = true;
				// magnitude mixes the axes, so 130 degrees on two axes (about 184) passes here,
				// yet GetTrix finds no half-turn and adds nothing.
				if(drote.magnitude > 180)
				{
					GetTrix();
				}
				maxrote = Vector3.zero;
				
			}
			else{
				deltaAdd();
				
				if(combo > 0)
				{
					combotime.text = "x" + combo;
				}
				
				if(changedDir())
				{
					if(GetTrix())
					{
						tm.text +="\n + " + I2.Loc.LocalizationManager.GetTermTranslation("REVERSAL");
					}
					maxrote = Vector3.zero;
					drote = new Vector3(0,0,0);
				}
				
				// prevRot is refreshed every airborne frame, so deltaAdd measures only one frame's
				// change.
				prevRot = bus.transform.rotation;
			}
	
		}
		
	}
	
	private void deltaAdd()
	{
		// eulerAngles come in 0 to 360, so values above 180 are folded to negative; for example,
		// 350 becomes -10.
		Vector3 delta = (bus.transform.rotation * Quaternion.Inverse(prevRot)).eulerAngles;
		
		if(delta.x < -180)
		{
			delta.x += 360;
		}
		else if(delta.x > 180)
		{
			delta.x -= 360;
		}
		
		if(delta.y < -180)
		{
			delta.y += 360;
		}
		else if(delta.y > 180)
		{
			delta.y -= 360;
		}
		
		if(delta.z < -180)
		{
			delta.z += 360;
		}
		else if(delta.z > 180)
		{
			delta.z -= 360;
		}
		
		delta = bus.transform.InverseTransformVector(delta);
		
		drote += delta;
		
		if(Mathf.Abs(drote.x) > Mathf.Abs(maxrote.x))
		{
			maxrote.x = drote.x;
		}
		
		if(Mathf.Abs(drote.y) > Mathf.Abs(maxrote.y))
		{
			maxrote.y = drote.y;
		}
		
		if(Mathf.Abs(drote.z) > Mathf.Abs(maxrote.z))
		{
			maxrote.z = drote.z;
		}
		
	}
	
	private bool changedDir()
	{
		// How far each axis has fallen back from its peak; for example, a peak of 200 with a
		// current 150 gives 50, a reversal.
		float mxx = Mathf.Abs(maxrote.x) - Mathf.Abs(drote.x);
		float mxy = Mathf.Abs(maxrote.y) - Mathf.Abs(drote.y);
		float mxz = Mathf.Abs(maxrote.z) - Mathf.Abs(drote.z);
		
		if(mxx > 45 || mxy > 45 || mxz > 45)
		{
			return true;
		}
		
		return false;
		
	}
	
	private bool GetTrix()
	{
		// Half-turns per axis, with 20 degrees of leeway: 159 gives 0, 160 gives 1 and 340 gives
		// 2.
		int ctrx = (int) ((Mathf.Abs(drote.x) + 20) / 180);
		int ctry = (int) ((Mathf.Abs(drote.y) + 20) / 180);
		int ctrz = (int) ((Mathf.Abs(drote.z) + 20) / 180);
		
		// The copies keep the original counts, since specialz may subtract from them, so the combo
		// still counts any half-turn.
		int dx = ctrx;
		int dy = ctry;
		int dz = ctrz;
		
		tm.text += specialz(ref ctrx, ref ctry, ref ctrz);
		
		if(ctrz >= 1)
		{
			tm.text += zTrix(ctrz);
			// Cash grows with the square of the half-turns, times speedbonus, at rates of z 5, y
			// 15, positive x 10 and negative x 20. For example, 2 negative x half-turns at bonus 3
			// give 240.
			cash += (ctrz * ctrz * 5) * speedbonus;
			
		}
		
		if(ctry >= 1)
		{
			tm.text += yTrix(ctry);
			cash += (ctry * ctry * 15) * speedbonus;
		
		}
		
		if(ctrx >= 1)
		{
			if(drote.x > 0)
			{
				tm.text += xFTrix(ctrx);
				cash += (ctrx * ctrx * 10) * speedbonus;
			}
			else
			{
				tm.text += xBTrix(ctrx);
				cash += (ctrx * ctrx * 20) * speedbonus;
			}
			
		}
		
		if(dz >= 1 || dy >= 1 || dx >= 1)
		{
			combo++;
			// The display shows what the combo would pay right now.
			monie.text = string.Format("${0:n0}", combo*cash);
			return true;
		}
		
		return false;
		
		
	}
	
	private string zTrix(int turns)
	{
		string pre = "\n + ";
		
		if(!didfirst)
		{
			pre = string.Empty;
		}
		
		didfirst = true;
		
		// Counts of 1 and 2 have their own names. Larger counts share one name per pair through
		// (turns-1)/2, so 3 and 4 use case 1. Here, 17 or more reach the default, which prints the
		// degrees.
		switch(turns)
		{
		case 1:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("ROLL OVER");
		case 2:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("BARREL ROLL");
		}
		
		switch((turns-1)/2)
		{
		case 1:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("VINTAGE ROLL");
		case 2:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("CLASSIC ROLL");
		case 3:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("MOMS COOKIN");
		case 4:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("FUNKY CHICKEN");
		case 5:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("THE GUBBY");
		case 6:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("THE MAJDOON");
		case 7:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("SWIMMER");
		default:
			return pre + turns * 180 + " " + I2.Loc.LocalizationManager.GetTermTranslation("DRILLER");
		}
	}
	
	private string yTrix(int turns)
	{
		string pre = "\n + ";
		
		if(!didfirst)
		{
			pre = string.Empty;
		}
		
		didfirst = true;
		
		switch(turns)
		{
		case 1:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("TURN AROUND");
		case 2:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("SPIN");
		}
		
		// With only four paired cases, yaw counts of 11 or more reach the default; the same holds
		// in xFTrix and xBTrix.
		switch((turns-1)/2)
		{
		case 1:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("LAZY SUZAN");
		case 2:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("CENTRIFUGE");
		case 3:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("LIKE A RECORD");
		case 4:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("HELI COPS");
		default:
			return pre + turns * 180 + " " + I2.Loc.LocalizationManager.GetTermTranslation("SPINALOOZA");
		}
	}
	
	private string xFTrix(int turns)
	{
		string pre = "\n + ";
		
		if(!didfirst)
		{
			pre = string.Empty;
		}
		
		didfirst = true;
		
		switch(turns)
		{
		case 1:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("FRONT FLIP");
		case 2:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("KREMLIN KICK");
		}
		
		switch((turns-1)/2)
		{
		case 1:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("HOOVERS JUMP");
		case 2:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("THANK YOU");
		case 3:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("OCTODANG");
		case 4:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("DOG TOWN SKIDOO");
		default:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("FRONT ME") + " " + turns * 180;
		}
	}
	
	private string xBTrix(int turns)
	{
		string pre = "\n + ";
		
		if(!didfirst)
		{
			pre = string.Empty;
		}
		
		didfirst = true;
		
		switch(turns)
		{
		case 1:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("BACK FLIP");
		case 2:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("KRANE KICK");
		}
		
		switch((turns-1)/2)
		{
		case 1:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("DOUBLE BUSSER");
		case 2:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("THE MURICA");
		case 3:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("THE DUMPY");
		case 4:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("CURRY T FLIP");
		default:
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("BACK UP") + " " + turns * 180;
		}
	}
	
	private string specialz(ref int x, ref int y, ref int z)
	{
		string pre = "\n + ";
		
		if(!didfirst)
		{
			pre = string.Empty;
		}
		
		// Equal z and y counts with no x form a combined trick, capped at 6. Those turns are
		// removed so GetTrix doesn't score them again. For example, y = z = 2 adds 600 times
		// speedbonus and leaves both at 0.
		if(y == z && x == 0 && z >= 1)
		{
			monie.text = string.Format("${0:n0}", combo*cash);
			int r = z;
			if(r > 6) r = 6;
			cash += speedbonus*150 * r * r;
			didfirst = true;
			y -= r;
			z -= r;
			
			if(r == 1)
				return pre + I2.Loc.LocalizationManager.GetTermTranslation("HALF SHAM");
			if(r == 2)
				return pre + I2.Loc.LocalizationManager.GetTermTranslation("PASTRAMI SHAM");
			if(r == 3)
				return pre + I2.Loc.LocalizationManager.GetTermTranslation("SPAGHETTI SHAM");
			if(r == 4)
				return pre + I2.Loc.LocalizationManager.GetTermTranslation("STROMBOLI SHAM");
			if(r == 5)
				return pre + I2.Loc.LocalizationManager.GetTermTranslation("CONFETTI SHAM");
			if(r == 6)
				return pre + I2.Loc.LocalizationManager.GetTermTranslation("SHAM JAM");
			
			
		}
		
		// Equal counts on all three axes pay 250 times the squared count and zero every count; the
		// first case needs x at 0, so both never fire together.
		if(x == y && y == z && x >= 1)
		{
			monie.text = string.Format("${0:n0}", combo*cash);
			didfirst = true;
			string mm = string.Empty;
			
			if(x > 1)
				mm = " x " + x;
			cash += speedbonus * x * x * 250;
			x -= y;
			y -= z;
			z -= z;
			
			
			return pre + I2.Loc.LocalizationManager.GetTermTranslation("ZONKERS") + mm;
		}
		
		// Empty when no combination applies, so GetTrix appends nothing.
		return string.Empty;
		
	}
}
