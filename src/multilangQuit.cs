/*
 * Lays out the localized "Hold to quit" prompt on each enable. It restores the text's original
 * scale, and when the language differs from curLang it resets both button icons, loads the
 * translation and places the icons with per-language offsets before showing them.
 */
using UnityEngine;
using I2.Loc;
using XInputDotNetPure;

public class multilangQuit : MonoBehaviour 
{
        public Transform bbutt, kbutt;
        private string curLang = string.Empty;
        public TextMesh tm;
        private Vector3 origScale;

        void Awake()
        {
                // Captured in Awake, which runs before OnEnable, so the French horizontal squeeze
                // can always be undone from the authored scale.
                origScale = tm.transform.localScale;
        }
        void OnEnable()
        {
                // Undoes any squeeze left from an earlier French layout before another language is
                // laid out.
                tm.transform.localScale = origScale;
                // curLang stays empty in this class, so this block runs on each enable for any
                // non-empty language.
                if (curLang != LocalizationManager.CurrentLanguage)
                {
                        // Zeroes x and y but keeps z, so languages with no case in
                        // MoveButtonsLanguage leave both icons at the local origin.
                        bbutt.localPosition = new Vector3(0f, 0f, bbutt.localPosition.z);
                        kbutt.localPosition = new Vector3(0f, 0f, kbutt.localPosition.z);
                        tm.text = LocalizationManager.GetTermTranslation("Hold to quit");
                        MoveButtonsLanguage(bbutt, kbutt);
                        bbutt.gameObject.SetActive(true);
                        kbutt.gameObject.SetActive(true);
                }

        }

        void Update ()
        {

        }

        /// <summary>
        /// Offsets are hand-set per translation of "Hold to quit"; English puts both buttons at the
        /// same spot.
        /// </summary>
        private void MoveButtonsLanguage(Transform bbutt, Transform kbutt)
    {
                // Languages not listed keep the positions reset in OnEnable. Each listed case also
                // sets z to 0.
                string lang = LocalizationManager.CurrentLanguage;

                if (lang == "English")
                {
                        bbutt.localPosition = new Vector3(-15f, 0f, 0f);
                        kbutt.localPosition = new Vector3(-15f, 0f, 0f);
                }
                else if (lang == "Russian")
                {
                        bbutt.localPosition = new Vector3(11.5f, -1f, 0f);
                        kbutt.localPosition = new Vector3(5.5f, -1.1f, 0f);
                }
                else if (lang == "Spanish")
                {
                        bbutt.localPosition = new Vector3(-12f, -1f, 0f);
                        kbutt.localPosition = new Vector3(11f, .9f, 0f);
                }
                else if (lang == "Polish")
                {
                        bbutt.localPosition = new Vector3(13f, .8f, 0f);
                        kbutt.localPosition = new Vector3(7f, .9f, 0f);
                }
                else if (lang == "French")
                {
                        // Only x is narrowed. y and z come from origScale, so the text keeps its
                        // authored height.
                        tm.transform.localScale = new Vector3(.26f, origScale.y, origScale.z);
                        bbutt.localPosition = new Vector3(12.5f, .8f, 0f);
                        kbutt.localPosition = new Vector3(7f, .9f, 0f);
                }
                else if (lang == "Portuguese")
                {
                        bbutt.localPosition = new Vector3(10f, .8f, 0f);
                        kbutt.localPosition = new Vector3(4.5f, .9f, 0f);
                }
                else if (lang == "German")
                {
                        bbutt.localPosition = new Vector3(13.7f, .8f, 0f);
                        kbutt.localPosition = new Vector3(8f, .9f, 0f);
                }
       
    }
}
