/*
 * Shows the gravbus hp in three steps: the renderer's original sprite above two thirds of life,
 * Pow2 above one third, Pow1 above 0.001, and no sprite below that.
 */
using UnityEngine;

public class powerbars : MonoBehaviour {
	
	public gravbus gbus;
	public Sprite Pow1;
	public Sprite Pow2;
	Sprite pow3;
	
	SpriteRenderer sr;
	
	float life1, life2;
	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();
		
		pow3 = sr.sprite;
		
		
		// For example, a life of 1 gives thresholds of 0.667 and 0.333.
		life1 = gbus.life / 3;
		life2 = life1;
		life1 *= 2;
		
	}
	
	// Update is called once per frame
	void Update () {
		if (gbus.hp > life1)
			sr.sprite = pow3;
		else if (gbus.hp > life2)
			sr.sprite = Pow2;
		else if (gbus.hp > 0.001f)
			sr.sprite = Pow1;
		else
			sr.sprite = null;
		
	}
}
