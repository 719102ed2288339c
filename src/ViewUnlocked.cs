/*
 * Shows an unlock banner: callers pick the map and/or bus with SetMap and SetBus, then ShowUnlock
 * opens the camera viewport from the left over about a second, holds it for 2.5 seconds, closes it
 * toward the right, activates bussel and starts the playAfter music. ctr counts SetMap and SetBus
 * calls and is never reset. Once it passes one, showOff moves the car and bus text right by 140
 * units and the world subtext left by 140 units.
 */
using UnityEngine;
using System.Collections;
using I2.Loc;
public class ViewUnlocked : MonoBehaviour 
{
	public GameObject[] maps;
	public GameObject bussel, worldSubtext;
	public Transform carParent;
	public TextMesh busMesh;
	public static ViewUnlocked main;
	public string playAfter;
	private int ctr;
	void Start () 
	{
		// The static instance is set before the object hides itself, so callers can still reach it
		// while it is inactive.
		main = this;
		gameObject.SetActive(false);

	}

	public void SetMap(int index)
	{
		ctr++;
		maps[index].SetActive(true);
		worldSubtext.SetActive(true);
	}

	public void SetBus(int index)
	{
		ctr++;
		GameObject bus = Instantiate(Resources.Load("MultiSelect/" + index)) as GameObject;
		bus.transform.parent = carParent;
		bus.transform.localPosition = Vector3.zero;
		busMesh.text = LocalizationManager.GetTermTranslation(multiselector.busNames[index]);
		carParent.localScale = Vector3.one*18f;
	}

	public void ShowUnlock()
	{
		bussounds.main.PlaySound("job");
		gameObject.SetActive(true);
		StartCoroutine(showOff());
	}

	IEnumerator showOff()
	{
		if (ctr > 1)
		{
            carParent.Translate(140f, 0f, 0f);
			busMesh.transform.Translate(140f,0f,0f);
			worldSubtext.transform.Translate(-140f,0f,0f);
		}
		float t = 0f;
		while (t < 1f)
			{
				t += Time.fixedDeltaTime;
				if (t > 1f)
					t = 1f;
				camera.rect = new Rect(0f,0.3f,t,0.4f);
				yield return new WaitForFixedUpdate();
			}
			yield return new WaitForSeconds(2.5f);
			t= 0f;
			while (t < 1f)
			{
				t += Time.fixedDeltaTime;
				if (t > 1f)
					t = 1f;
				camera.rect = new Rect(t,0.3f,1-t,0.4f);
				yield return new WaitForFixedUpdate();
			}
			
			bussel.SetActive(true);
			
			bussounds.main.PlayMusic(playAfter);
	}
}
