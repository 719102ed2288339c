/*
 * Holds the money total in Amount and counts a TextMesh display up toward it. Start registers the
 * instance in the static main, which AddFairMultiTest uses, and builds the format once. AddFair
 * does nothing while DestructionFare is off, but ForceAddFare always applies; both clamp Amount to
 * between 0 and 2,000,000,000.
 */
using UnityEngine;

public class fare : MonoBehaviour {
	
	public static fare main;
	public int Amount = 0;
	private int shown = 0;
	private int step = 2;
	public int speed = 1;
	public string currency = string.Empty;
	public int outOf = 0;
	public bool NoFare = false;
	public bool DestructionFare = true;

	private TextMesh tm;
	
	private string format = string.Empty;
	
	void Start () {
		main = this;
		shown = 0;
		tm = GetComponent<TextMesh>();
		if(currency == string.Empty)
		{
			format = "${0:n0}" +
				(outOf > 0 ?
				"\n/" + string.Format("{0:n0}", outOf) :
				string.Empty);
		}
		else
		{
			format = "{0:n0} " +
				(outOf > 0 ?
				 "\n/" + string.Format("{0:n0}", outOf) :
				 string.Empty) +
				" " + I2.Loc.LocalizationManager.GetTermTranslation(currency);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!NoFare)
		{
			tm.text = string.Format(format, shown, outOf);
			// Shown climbs by half of a step that grows by speed every frame, so large gaps close
			// faster. For example, speed 1 gives gains of 1, 1, 2, 2, 3. Near the target, shown
			// snaps to Amount and step resets.
			if(shown + step < Amount)
			{
				shown += step/2;
				step += speed;
			}
			else
			{
				shown = Amount;
				step = 2;
			}
		}
	}
	
	public void AddFair(int dollarz)
	{
		if(!DestructionFare)
			return;
		
		if(Amount + dollarz > 2000000000)
		{
			Amount = 2000000000;
		}
		else
		{
			Amount += dollarz;
		}
		
		if(Amount < 0)
			Amount = 0;
	}
	
	public void ForceAddFare(int dollarz)
	{
		if(Amount + dollarz > 2000000000)
		{
			Amount = 2000000000;
		}
		else
		{
			Amount += dollarz;
		}
		
		if(Amount < 0)
			Amount = 0;
	}
	
	public static void AddFairMultiTest(int dollarz, Collider other)
	{
			main.AddFair(dollarz);
	}
	
}
