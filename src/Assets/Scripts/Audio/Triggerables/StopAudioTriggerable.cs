/*
 * Sends its configured channel name on the StopAudio signal when called.
 */
using UnityEngine;

namespace Assets.Scripts.Audio.Triggerables
{
	public class StopAudioTriggerable : MonoBehaviour
	{
		public string channel;

		public void StopAudio()
		{
			AudioEventList.StopAudio.Dispatch(channel);
		}
	}
}
