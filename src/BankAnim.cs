/*
 * Loops forever: shows the button and blinks the arrow three times, then swaps to the shooting
 * sprite and eases the object right and back while cash flow is shown, then restores the sprite.
 */
using UnityEngine;
using System.Collections;

public class BankAnim : MonoBehaviour {

	public Sprite shootin;

	private Sprite normal;

	public GameObject arrow;
	public GameObject button;
	public GameObject cashFlow;

	private SpriteRenderer sr;

	// Use this for initialization
	void Start () {

		sr = GetComponent<SpriteRenderer> ();
		normal = sr.sprite;

		StartCoroutine(waitToShoots());

	}
	
	IEnumerator waitToShoots () {
	
		Vector2 pos = transform.localPosition;

		while(true) {

			button.SetActive(true);

			for(int i = 0; i < 3; i++) {
				arrow.SetActive(true);
				yield return new WaitForSeconds(0.2f);
				arrow.SetActive(false);
				yield return new WaitForSeconds(0.2f);
			}

			button.SetActive(false);

				sr.sprite = shootin;
				float t = 0;
				cashFlow.SetActive(true);
				Vector2 pos2 = pos + Vector2.right*8;
				while(t < 1){
					t += Time.deltaTime * Time.timeScale;
					// The eased factor is 0 at t=0, 0.5 at t=0.5 and 1 at t=1, so the move starts
					// and ends slowly; the object then snaps back to its start.
					transform.localPosition = Vector2.Lerp(pos, pos2, -Mathf.Cos(t*Mathf.PI)/2f + 0.5f);
					yield return new WaitForFixedUpdate();
				}
				transform.localPosition = pos;
				sr.sprite = normal;
				cashFlow.SetActive(false);

		}


	}


}
