/*
 * Event payload for a channel's volume and enabled state.
 */
using UnityEngine;

namespace Assets.Scripts.Audio
{
	public class SoundSettingsParameters
	{
		public string channel;
		public bool enableAudio;
		public float volume;
	}
}
