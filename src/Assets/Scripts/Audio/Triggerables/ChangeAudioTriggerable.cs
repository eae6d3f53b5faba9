/*
 * Sends its serialized channel-and-clip parameters on the ChangeAudio signal when ChangeAudio is
 * called.
 */
using UnityEngine;

namespace Assets.Scripts.Audio.Triggerables
{
	public class ChangeAudioTriggerable : MonoBehaviour
	{
		public ChangeAudioParameters parameters;

		public void ChangeAudio()
		{
			AudioEventList.ChangeAudio.Dispatch(parameters);
		}
	}
}
