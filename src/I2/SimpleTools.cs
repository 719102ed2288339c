/*
 * Provides a Rename attribute that carries a label, tooltip and horizontal indent for inspector
 * fields, plus a static coroutine runner that creates a hidden host object on first use.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace I2
{
	public class RenameAttribute : PropertyAttribute
	{
		public readonly string Name;
		public readonly string Tooltip;
		public readonly int HorizSpace;

		public RenameAttribute( int hspace, string name, string tooltip = null )
		{
			Name = name;
			Tooltip = tooltip;
			HorizSpace = hspace;
		}

		/// <summary>
		/// The indent defaults to zero.
		/// </summary>
		public RenameAttribute( string name, string tooltip = null ) : this( 0, name, tooltip )
		{

		}
	}

	public class CoroutineManager : MonoBehaviour
	{
		static CoroutineManager mInstance = null;
		
		public static Coroutine Start (IEnumerator coroutine)
		{
			// The host is created lazily and kept across scene loads only in play mode.
			if (mInstance==null)
			{
				GameObject go = new GameObject("_Coroutiner");
				go.hideFlags = HideFlags.HideAndDontSave;
				mInstance = go.AddComponent<CoroutineManager>();
				if (Application.isPlaying)
					DontDestroyOnLoad(go);
			}
			return mInstance.StartCoroutine(coroutine);
		}
	}
}
