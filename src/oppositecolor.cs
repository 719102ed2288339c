using UnityEngine;

public class oppositecolor : MonoBehaviour {
	public SpriteRenderer other;
	SpriteRenderer r;
	// Use this for initialization
	void Start () {
		r = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		// Rotates the other sprite's channels: red takes green, green takes blue, blue takes red.
		// Alpha is kept.
		Color o = other.color;
		float temp = o.r;
		o.r = o.g;
		o.g = o.b;
		o.b = temp;
		r.color = o;
	}
}
