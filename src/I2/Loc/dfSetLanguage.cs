/*
 * Switches to the configured language at start and on each OnClick message, doing nothing when
 * that language is not available.
 */
using UnityEngine;

namespace I2.Loc
{
    public class dfSetLanguage : MonoBehaviour
    {
        public string Language;

        void Start()
        {
            if (LocalizationManager.HasLanguage(Language))
                LocalizationManager.CurrentLanguage = Language;
        }

        void OnClick()
        {
            if (LocalizationManager.HasLanguage(Language))
                LocalizationManager.CurrentLanguage = Language;
        }
    }
}
