using UnityEngine;

/// <summary>
/// One map of the map ring.
/// </summary>
public class MapOption : MonoBehaviour {
	
	public MapOption prev;
	public MapOption next;
	/// <summary>
	/// The scene it loads.
	/// </summary>
	public string mapName;
	/// <summary>
	/// Its world in ContentLocking.WorldContentUnlocked.
	/// </summary>
	public int wNumver;
	public Material skybox;
}
