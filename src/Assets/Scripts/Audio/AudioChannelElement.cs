/*
 * Serializable settings for one channel, copied onto its AudioChannelController by SetUp when
 * SoundController creates the channel.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Audio
{
	[Serializable]
	public class AudioChannelElement
	{
		public string name;
		public bool loop;
		public bool oneShotWait;
	    [Range(0, 1)]
	    public float volume = 1.0f;
		public float fadeSpeed = 1.0f;

		public AudioChannelElement(string channelName, bool looping)
		{
			loop = looping;
			name = channelName;
		}
	}
}
