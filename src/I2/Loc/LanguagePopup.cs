/*
 * Holds a LanguageSource reference and has no behavior of its own.
 */
using UnityEngine;

namespace I2.Loc
{
	public class LanguagePopup : MonoBehaviour
    {
        public LanguageSource Source;
	}
}
