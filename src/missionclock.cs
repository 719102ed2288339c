using UnityEngine;

/// <summary>
/// Counts down game time from minutes:seconds, shows m:ss, and sets timeout at zero.
/// </summary>
public class missionclock : MonoBehaviour {
	
	public int minutes = 2;
	public int seconds = 0;
	public bool timeout;
	
	float timeLeft;
	TextMesh tm;
	
	void Start () {
		tm = GetComponent<TextMesh>();
		ResetTime(minutes, seconds);
	}
	
	void Update () {
		if (!timeout)
		{
			timeLeft -= Time.deltaTime;
			if (timeLeft <= 0)
			{
				timeLeft = 0;
				timeout = true;
			}
		}
		int shown = Mathf.CeilToInt(timeLeft);
		tm.text = string.Format("{0}:{1:00}", shown / 60, shown % 60);
	}
	
	public void ResetTime(int m, int s)
	{
		timeLeft = m * 60 + s;
		timeout = false;
	}
}
