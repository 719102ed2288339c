using UnityEngine;

public class fuckbox : MonoBehaviour {
	public static Vector3 rotfucker;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Draws a 5-unit cube in the editor, rotated by the shared static Euler angles.
	/// </summary>
	void OnDrawGizmos()
	{
			Gizmos.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(rotfucker), Vector3.one);
			Gizmos.DrawCube(Vector3.zero, Vector3.one*5);
	}
}
