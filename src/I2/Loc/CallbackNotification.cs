using UnityEngine;

namespace I2.Loc
{
	/// <summary>
	/// When localization is applied, fills {PLAYER_COLOR} in the main translation with the
	/// translated Color/Red term, leaving empty text alone.
	/// </summary>
	public class CallbackNotification : MonoBehaviour
	{
		#region Strings

		public void OnModifyLocalization()
		{
			if( string.IsNullOrEmpty(Localize.MainTranslation) )
				return;

			string right = LocalizationManager.GetTermTranslation("Color/Red");
			Localize.MainTranslation = Localize.MainTranslation.Replace("{PLAYER_COLOR}", right);
		}

        #endregion

    }
}
