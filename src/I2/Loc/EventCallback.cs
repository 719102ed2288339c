/*
 * Stores a target and a method name; Execute sends that message with the sender, only in play mode
 * and only when a target is set.
 */
using UnityEngine;

namespace I2.Loc
{
	[System.Serializable]
	public class EventCallback
	{
		public MonoBehaviour Target;
		public string MethodName = string.Empty;

		public void Execute( Object Sender=null )
		{
			if (Target && Application.isPlaying)
				Target.SendMessage( MethodName, Sender, SendMessageOptions.DontRequireReceiver);
		}
	}
}
