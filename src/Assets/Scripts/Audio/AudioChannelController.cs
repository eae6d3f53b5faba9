using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Audio
{
	/// <summary>Controller that represents one audio channel.</summary>
	[RequireComponent(typeof(AudioSource))]
	public class AudioChannelController : MonoBehaviour
	{
		/// <summary>
		/// The fade-in stops once volume is within this of the target and then snaps to it. For
		/// example, with volume 1.0 the loop ends at 0.95.
		/// </summary>
		private const float FADE_STOP_AMOUNT = 0.05f;

		public bool looping;
		public float volume = 1.0f;
		public float fadeSpeed = 1.0f;
		public bool oneShotWait = true;

		private AudioSource audioSource;
		private AudioClip nextAudioClip;
		private bool fadeMusic;
		private float oneShotAudioLength = 0.0f;
		private Coroutine switchAudioTrack;

		public void Start()
		{
			// RequireComponent guarantees this exists. SetUp runs right after AddComponent, before
			// Start, so the values copied below come from the channel element.
			audioSource = GetComponent<AudioSource>();

			audioSource.loop = looping;
			audioSource.volume = volume;
	        audioSource.playOnAwake = false;
		}

		/// <summary>Set up the channel with the settings defined in the audio channel element.</summary>
		public void SetUp(AudioChannelElement element)
		{
			volume = element.volume;
			fadeSpeed = element.fadeSpeed;
			looping = element.loop;
			oneShotWait = element.oneShotWait;
		}

		/// <summary>Stop the current audio playing in the channel.</summary>
		public void StopAudio(bool withFade = true)
		{
			if(switchAudioTrack != null)
				StopCoroutine(switchAudioTrack);

			if(withFade)
			{
				// The clip keeps playing at zero volume. ResumeAudio fades the same clip back in.
				StartCoroutine(FadeOutAudio());
			} else
			{
				audioSource.volume = 0;
			}
		}

		/// <summary>Resume currently playing audio.</summary>
		public void ResumeAudio(bool withFade = true)
		{
			if(withFade)
			{
				// SwitchAudioTrack calls Play on the current clip, so a faded resume starts the
				// clip from the beginning.
				nextAudioClip = audioSource.clip;
				switchAudioTrack = StartCoroutine(SwitchAudioTrack());
			} else
			{
				audioSource.volume = volume;
			}
		}

		/// <summary>Change the current audio clip playing in this channel.</summary>
		public void ChangeAudioClip(AudioClip audioClip)
		{
			// Asking for the clip already set does nothing. A null clip, or any clip on a
			// non-looping channel, takes the one-shot path.
			if(audioSource.clip != audioClip)
			{
				if(audioClip != null && looping)
				{
					// A pending switch is stopped first so that two coroutines never change volume
					// at once.
					if(switchAudioTrack != null)
						StopCoroutine(switchAudioTrack);
					nextAudioClip = audioClip;
					switchAudioTrack = StartCoroutine(SwitchAudioTrack());
				} else
				{
					PlayOneShot(audioClip);
				}
			}
		}

		/// <summary>Play an audio clip once as a sound effect. </summary> 
		/// <remarks> This can be set to wait, turn on or off wait for oneShotWait. (That means that if oneShotWait = true only 1 sound effect will be played at a time)</remarks>
		private void PlayOneShot(AudioClip audioClip)
		{
			if(oneShotWait)
			{
				// While the previous clip's length is still counting down, a new clip is dropped.
				// A null clip is always dropped.
				if(oneShotAudioLength <= 0.0f && audioClip != null)
				{
					audioSource.PlayOneShot(audioClip);
					oneShotAudioLength = audioClip.length;
					StartCoroutine(OneShotCounterDecrease());
				}
			} else
			{
				if(audioClip != null)
					audioSource.PlayOneShot(audioClip);
			}
		}



		/// <summary>Fades out the current audio clip and switches the the supplied next audio clip</summary>
		private IEnumerator SwitchAudioTrack()
		{
			// The clip is swapped only at zero volume, after the fade-out.
			yield return FadeOutAudio();

			audioSource.volume = 0.0f;
			audioSource.clip = nextAudioClip;
			audioSource.Play();

			// For example, with fadeSpeed 1 and volume 1 this takes about 0.95 s, then the volume
			// snaps to 1. fadeSpeed must be positive or neither fade ends.
			while(audioSource.volume < volume - FADE_STOP_AMOUNT)
			{
				audioSource.volume += fadeSpeed * Time.deltaTime;
				yield return null;
			}

			audioSource.volume = volume;
		}

		/// <summary>Fades the audio out so it is 0.</summary>
		private IEnumerator FadeOutAudio()
		{
			while(audioSource.volume > 0)
			{
				audioSource.volume -= fadeSpeed * Time.deltaTime;
				yield return null;
			}
		}

		private IEnumerator OneShotCounterDecrease()
		{
			// Counts down in real frame time. oneShotWait blocks new clips until this reaches
			// zero.
			while(oneShotAudioLength > 0.0f)
			{
				oneShotAudioLength -= Time.deltaTime;
				yield return null;
			}
		}

	}
}
