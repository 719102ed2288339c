using UnityEngine;

/// <summary>
/// The effects that coin, destroy and BigWall copy, filled from the scene's fields on Awake.
/// </summary>
public class EffectCollection : MonoBehaviour {
	
	public GameObject glassShatter;
	public GameObject brickExplosion;
	public GameObject mailExplosion;
	public GameObject dumpExplosion;
	
	public static GameObject GlassShatter;
	public static GameObject BrickExplosion;
	public static GameObject MailExplosion;
	public static GameObject DumpExplosion;
	
	void Awake () {
		GlassShatter = glassShatter;
		BrickExplosion = brickExplosion;
		MailExplosion = mailExplosion;
		DumpExplosion = dumpExplosion;
	}
}
