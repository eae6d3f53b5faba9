/*
 * Plays the serialized clips in order and wraps back to the first. A coroutine per clip counts
 * down the clip's length, nudging the volume once a second, then starts the next clip. Stop and
 * Play only mute and restore the volume, so the clip keeps running underneath.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Audio
{
	[RequireComponent(typeof(AudioSource))]
	public class MusicPlayer : MonoBehaviour
	{
		[SerializeField]
		private AudioClip[] clips;
		private AudioSource source;
		private int clipIndex;
		private float lastVolume;
		private bool stopped;

		public void Start()
		{
			clipIndex = -1;
			source = GetComponent<AudioSource>();
	        PlayNextClip();
		}

		public void Stop()
		{
			stopped = true;
			lastVolume = source.volume;
			source.volume = 0f;
		}

		public void Play()
		{
			stopped = false;
			source.volume = lastVolume;
		}

		private void PlayNextClip()
		{
			clipIndex++;
			if (clipIndex >= clips.Length)
				clipIndex = 0;
			source.clip = clips[clipIndex];
			source.volume = 0f;
			lastVolume = source.volume;
			source.Play();
			StartCoroutine(WaitForEndOfClip());
		}

		private IEnumerator WaitForEndOfClip()
		{
			float clipLength = source.clip.length;

			while (clipLength > 0)
			{
				yield return new WaitForSeconds(1.0f);
				// For a 100-second clip, volume rises 0.01 per second toward 0.5, then falls 0.1
				// per second once 10 or fewer seconds remain.
				var targetAudio = clipLength > (source.clip.length * .1) ? 0.5f : 0f;
				clipLength--;
				if (!stopped)
				{
					if (targetAudio == 0.5f && source.volume < 0.5f)
						source.volume += 0.01f;
					else if (targetAudio == 0f && source.volume > 0f)
						source.volume -= 0.1f;
					lastVolume = source.volume;
				}
			}
			PlayNextClip();
			yield return null;
		}
	}
}
