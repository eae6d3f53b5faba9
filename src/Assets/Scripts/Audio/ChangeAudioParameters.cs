/*
 * Event payload naming the target channel and the clip to play.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Audio
{
	[Serializable]
	public class ChangeAudioParameters
	{
		public string channel;
		public AudioClip clip;
	}
}
