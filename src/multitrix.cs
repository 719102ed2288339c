/*
 * Scores airborne tricks for one bus. While airborne, deltaAdd sums each frame's rotation into
 * drote and tracks the peak per axis in maxrote. On landing, or when any axis backs off more than
 * 45 degrees from its peak, GetTrix turns half turns into named tricks, adds cash and raises the
 * combo, and DrawTrix shows the names. After 1.5 seconds grounded the combo pays combo times cash
 * into fare f and resets; falling below y -50 or idling over 20 frames resets the bus with a 1000
 * penalty.
 */
using UnityEngine;
using System.Collections.Generic;

public class multitrix : MonoBehaviour {
	public mdrive1 bus;
	bool onGround = true;
	Vector3 drote;
	Vector3 gizmoRot = new Vector3();
	Vector3 maxrote;
	TextMesh tm;
	int tempctr;
	Quaternion sOld;
	Quaternion qOld;
	float dtime;
	int combo;
	int cash;
	public TextMesh combotime;
	public TextMesh monie;
	int speedbonus;
	public fare f;
	List<string> trickadds;
	int idle;
	float tempKill;
	void Start () {
		trickadds = new List<string> ();
		drote = new Vector3 (0, 0, 0);
		maxrote = new Vector3 (0, 0, 0);
		tm = GetComponent<TextMesh> ();

		f.gameObject.SetActive (true);
	}
	void Update () {
		if (bus == null) {
			return;
		}
		// Speed bonus is speed over ten, truncated, with a floor of 1; e.g. speed 35 gives 3.
		speedbonus = (int)bus.MySpeed / 10;
		if (speedbonus < 1) {
			speedbonus = 1;
		}
		if (!onGround) {
			if (bus.IsOnGround) {
				onGround = true;
				// A landing scores only if the summed rotation vector exceeds 180 degrees.
				if (drote.magnitude > 180) {
					GetTrix ();
					DrawTrix ();
				}
				maxrote = Vector3.zero;
			} else {
				deltaAdd ();
				if (combo > 0) {
					combotime.text = "x" + combo;
				}
				// A reversal scores what was done so far, then restarts the rotation count
				// mid-air.
				if (changedDir ()) {
					if (GetTrix ()) {
						trickadds.Add (" + REVERSAL");
						DrawTrix ();
					}
					maxrote = Vector3.zero;
					drote = new Vector3 (0, 0, 0);
				}
				qOld = bus.transform.localRotation;
			}
		} else if (!bus.IsOnGround) {
			onGround = false;
			drote = new Vector3 (0, 0, 0);
			qOld = bus.transform.localRotation;
			sOld = bus.transform.localRotation;
			dtime = 0;
		} else if (dtime > 1.5f) {
			f.AddFair(combo*cash);
			tm.text = string.Empty;
			trickadds.Clear();
			combo = 0;
			combotime.text = string.Empty;
			monie.text = string.Empty;
			cash = 0;
			didfirst = false;
		} else {
			dtime += Time.deltaTime;
		}
		Transform tran = bus.transform;
		if (tran != null) {
			// Creeping between the threshold and speed 1 slowly raises tempKill, up to 0.7, which
			// lifts the idle threshold so slow crawling also counts as idle.
			if (tran.rigidbody.velocity.magnitude < .3f + tempKill) {
				idle++;
			} else if (tran.rigidbody.velocity.magnitude < 1 && tempKill < .7f) {
				tempKill += Time.deltaTime/5;
			} else {
				idle=0;
				tempKill = 0;
			}
			if (tran.transform.position.y < -50) {
				bus.ResetPos ();
				tm.text = string.Empty;
				trickadds.Clear();
				drote = Vector3.zero;
				maxrote = Vector3.zero;
				combo = 0;
				combotime.text = string.Empty;
				monie.text = string.Empty;
				cash = 0;
				didfirst = false;
				f.AddFair (-1000);
			} else if (idle > 20) {
				bus.ResetPos ();
				tm.text = string.Empty;
				trickadds.Clear();
				drote = Vector3.zero;
				maxrote = Vector3.zero;
				combo = 0;
				combotime.text = string.Empty;
				monie.text = string.Empty;
				cash = 0;
				didfirst = false;
				f.AddFair (-1000);
				idle = 0;
			}
		}
	}
	void deltaAdd() {
		// Euler angles come back in 0 to 360 and are folded into -180 to 180, so 350 becomes -10,
		// before being turned into bus-local axes.
		Vector3 trx = (bus.transform.localRotation * Quaternion.Inverse(qOld)).eulerAngles;
		if (trx.x < -180) {
			trx.x += 360;
		} else if (trx.x > 180) {
			trx.x -= 360;
		}
		if (trx.y < -180) {
			trx.y += 360;
		} else if (trx.y > 180) {
			trx.y -= 360;
		}
		if (trx.z < -180) {
			trx.z += 360;
		} else if (trx.z > 180) {
			trx.z -= 360;
		}
		trx = bus.transform.InverseTransformVector (trx);
		
		drote += trx;
		// maxrote keeps, per axis, the signed value with the largest magnitude seen.
		if (Mathf.Abs(drote.x) > Mathf.Abs(maxrote.x)) {
			maxrote.x = drote.x;
		}
		if (Mathf.Abs(drote.y) > Mathf.Abs(maxrote.y)) {
			maxrote.y = drote.y;
		}
		if (Mathf.Abs(drote.z) > Mathf.Abs(maxrote.z)) {
			maxrote.z = drote.z;
		}
	}
	bool changedDir() {
		
		// E.g. maxrote.y 200 and drote.y 150 give 50, which exceeds 45 and counts as a change of
		// direction.
		float dx = (Mathf.Abs(maxrote.x) - Mathf.Abs(drote.x));
		float dy = (Mathf.Abs(maxrote.y) - Mathf.Abs(drote.y));
		float dz = (Mathf.Abs(maxrote.z) - Mathf.Abs(drote.z));
		if (dx > 45 || dy > 45 || dz > 45) {
			return true;
		}
		return false;
	}
	bool GetTrix () {
		// Counts half turns with 20 degrees of slack: 160 gives 1, 159 gives 0, 340 gives 2.
		int x = (int)((Mathf.Abs(drote.x)+20) / 180);
		int y= (int)((Mathf.Abs(drote.y)+20) / 180);
		int z = (int)((Mathf.Abs(drote.z)+20) / 180);
		int prex = x, prey = y, prez = z;
		// specialz can use up matching turns so they are not scored twice; the pre values still
		// decide whether the combo rises.
		string spez = specialz(ref x,ref y,ref z);
		if(spez!=string.Empty)
			trickadds.Add(spez);
		if(z>=1){
			trickadds.Add(zTrix(z));
			// Weights per axis are z 5, y 15, forward x 10 and backward x 20, each times turns
			// squared and speedbonus; e.g. y = 2 at bonus 3 adds 180.
			cash+= z*z*5*speedbonus;
		}

		if(y>=1){
			trickadds.Add(yTrix(y));
			cash+=y*y*15*speedbonus;
		}

		if(x>=1){
			if(drote.x>0){
				trickadds.Add(xFTrix(x));
				cash+=x*x*10*speedbonus;
			}
			else{
				trickadds.Add(xBTrix(x));
				cash+=x*x*20*speedbonus;
			}
		}

		if(prez >=1 || prey >=1 || prex>=1){
			combo++;
			monie.text = string.Format ("${0:n0}", combo * cash);
			return true;
		}
		return false;
	}
	bool didfirst;
	/// <summary>
	/// The first name in a combo has no " + " joiner; didfirst resets only on payout or bus reset.
	/// Turns 1 and 2 have their own names, then (turns-1)/2 picks a bucket (3-4 gives 1, 5-6 gives
	/// 2); past the last bucket a numeric name is built, e.g. 17 gives "3060 DRILLER".
	/// </summary>
	string zTrix(int turns) {
		string connect = " + ";
		if (!didfirst) {
			connect = string.Empty;
		}
		didfirst=true;
		switch (turns) {
		case 1:
			return connect+"ROLL OVER";
		case 2:
			return connect+"BARREL ROLL";
		}
		switch ((turns-1) / 2) {
		case 1:
			return connect+"VINTAGE ROLL";
		case 2:
			return connect+"CLASSIC ROLL";
		case 3:
			return connect+"MOM'S COOKIN";
		case 4:
			return connect+"FUNKY CHICKEN";
		case 5:
			return connect+"THE GUBBY";
		case 6:
			return connect+"THE MAJDOON";
		case 7:
			return connect+"SWIMMER";
		}
		return connect + turns * 180 + " DRILLER";
	}
	string yTrix(int turns) {
		string connect = " + ";
		if (!didfirst) {
			connect = string.Empty;
		}
		didfirst=true;
		switch (turns) {
		case 1:
			return connect+"TURN AROUND";
		case 2:
			return connect+"SPIN";
		}
		switch ((turns-1) / 2) {
		case 1:
			return connect+"LAZY SUZAN";
		case 2:
			return connect+"CENTRIFUGE";
		case 3:
			return connect+"LIKE A RECORD";
		case 4:
			return connect+"HELI COPS";
		}
		return connect +turns*180+ " SPINALOOZA";
	}
	string xFTrix(int turns) {
		string connect = " + ";
		if (!didfirst) {
			connect = string.Empty;
		}
		didfirst=true;
		switch (turns) {
		case 1:
			return connect+"FRONT FLIP";
		case 2:
			return connect+"KREMLIN KICK";
		}
		switch ((turns-1) / 2) {
		case 1:
			return connect+"HOOVER'S JUMP";
		case 2:
			return connect+"THANK YOU";
		case 3:
			return connect+"OCTODANG";
		case 4:
			return connect+"DOG TOWN SKIDOO";
		}
		return connect+"FRONT ME " + turns*180;
	}
	string xBTrix(int turns) {
		string connect = " + ";
		if (!didfirst) {
			connect = string.Empty;
		}
		didfirst=true;
		switch (turns) {
		case 1:
			return connect+"BACK FLIP";
		case 2:
			return connect+"KRANE KICK";
		}
		switch ((turns-1) / 2) {
		case 1:
			return connect+"DOUBLE BUSSER";
		case 2:
			return connect+"THE MURICA";
		case 3:
			return connect+"THE DUMPY";
		case 4:
			return connect+"CURRY T FLIP";
		}
		return connect +"BACK UP " + turns*180;
	}
	/// <summary>
	/// Equal y and z with no x use up m = min(z, 6) turns from both; e.g. y = z = 8 gives SHAM JAM
	/// and leaves 2 and 2 to score as BARREL ROLL and SPIN. Equal turns on all three axes use up
	/// all of them.
	/// </summary>
	string specialz(ref int x,ref int y,ref int z) {
		string connect = " + ";
		if (!didfirst) {
			connect = string.Empty;
		}
		if(y==z && x==0 && z>=1){
			monie.text = string.Format ("${0:n0}", combo * cash);
			int m = z;
			if (m > 6) {
				m = 6;
			}
			cash+=speedbonus*150 * m * m ;
			didfirst=true;
			y = y-m;
			z = z -m;
			if(m==1){
				return connect+"HALF SHAM";
			}
			else if(m==2){
				return connect+"PASTRAMI SHAM";
			}
			else if(m==3){
				return connect+"SPAGHETTI SHAM";
			}
			else if(m==4){
				return connect+"STROMBOLI SHAM";
			}
			else if(m==5){
				return connect+"CONFETTI SHAM";
			}
			else if(m==6){
				return connect+"SHAM JAM";
			}
		}
		if(x==y && y == z && x>=1){
			monie.text = string.Format ("${0:n0}", combo * cash);
			didfirst=true;
			string str = string.Empty;
			if(x>1)
				str = " x " + x; 
			cash+=speedbonus * x*x * 250;
			x = x-y;
			y = y - z;
			z = z -z;
			return connect+"ZONKERS"+str;
		}
		return string.Empty;
	}
	void DrawTrix() {
		tm.text = string.Empty;
		if (trickadds.Count > 0) {
			// Removes empty entries while walking, builds text from at most five entries, then
			// trims the list so at most the last five remain.
			for (int i = 0; i < trickadds.Count && i<5; i++) {
				if (trickadds[i] == string.Empty || trickadds[i] == "\n") {
					trickadds.RemoveAt(i);
					i--;
				}
				else {
					tm.text = tm.text + trickadds[i]+"\n";
				}
			}
			if (trickadds.Count > 5) {
				trickadds.RemoveRange(0,trickadds.Count -5);
			}
		}
	}
}
