/*
 * Reading pInstance the first time creates one hidden, unsaved GameObject with a CoroutineManager;
 * later reads return that same instance.
 */
using UnityEngine;

namespace I2.Loc
{
	public class CoroutineManager : MonoBehaviour
	{
		static CoroutineManager mInstance = null;
		
		public static CoroutineManager pInstance
		{
			get
			{
				if (mInstance==null)
				{
					GameObject go = new GameObject("GoogleTranslation");
					go.hideFlags = HideFlags.HideAndDontSave;
					mInstance = go.AddComponent<CoroutineManager>();
				}
				return mInstance;
			}
		}
	}
}
