using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
	public class ToggleLanguage : MonoBehaviour 
	{
		// Use this for initialization
		void Start ()
		{
			// Runs after 3 s; test schedules itself again, so it repeats every 3 s.
			Invoke ("test", 3);
		}
		
		void test()
		{
			List<string> languages = LocalizationManager.GetAllLanguages ();
			int n = languages.IndexOf (LocalizationManager.CurrentLanguage);
			// Switches to the next language, wrapping, e.g. index 2 of 3 goes to 0; an unknown
			// current language switches to the first.
			if (n < 0)
					n = 0;
			else
					n = (n + 1) % languages.Count;
			LocalizationManager.CurrentLanguage = languages[n];

			Invoke ("test", 3);
		}
	}
}
