/*
 * Public methods for English, French, Spanish or any given name set the current language only if
 * the localization manager has it.
 */
using UnityEngine;

namespace I2.Loc
{
	public class tk2dChangeLanguage : MonoBehaviour 
	{
		public void SetLanguage_English() { SetLanguage("English"); }
		public void SetLanguage_French() { SetLanguage("French"); }
		public void SetLanguage_Spanish() { SetLanguage("Spanish"); }

		public void SetLanguage( string LangName )
		{
			if (LocalizationManager.HasLanguage (LangName))
				LocalizationManager.CurrentLanguage = LangName;
		}
	}
}
