/*
 * Creates one persistent AudioChannelController game object per named channel and routes the
 * static AudioEventList signals to them by channel name. The constructor needs at least one
 * channel element and subscribes the handlers, and Dispose unsubscribes them and destroys every
 * channel object. Settings events set a channel's volume and then resume or fade out its audio.
 * Disabling also drops the ChangeAudio subscription, so clip changes are ignored until audio is
 * enabled again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Audio
{
	/// <summary>Setup up main class for controlling sounds.</summary>
	public class SoundController
	{
		/// <summary>Dictionary of all the available audio channels created.</summary>
		private Dictionary<string, AudioChannelController> channelsDictionary;

		/// <summary>Creates channels for each channel element (when game has started)</summary>
		public SoundController(AudioChannelElement[] channels)
		{
			// An empty array throws before any listener is added, so no subscription is left
			// behind.
			if(channels.Length > 0)
			{
				channelsDictionary = new Dictionary<string, AudioChannelController>();

				foreach(AudioChannelElement channel in channels)
				{
					AddChannel(channel);
				}
				AddListeners();
			} else
			{
				throw new Exception("No channels to create");
			}
		}

		public void Dispose()
		{
			RemoveListeners();
			foreach(AudioChannelController audioController in channelsDictionary.Values)
			{
				UnityEngine.Object.Destroy(audioController.gameObject);
			}

			channelsDictionary.Clear();
		}

		public void AddChannel(AudioChannelElement audioChannelElement)
		{
			// Channel names are the keys; a duplicate name is logged and skipped, so the first
			// channel's settings stay.
			if(!channelsDictionary.ContainsKey(audioChannelElement.name))
			{
				GameObject audioGameObject = new GameObject(audioChannelElement.name + "_AudioController");
				// The channel survives scene loads; only Dispose or RemoveChannel destroys it.
				UnityEngine.Object.DontDestroyOnLoad(audioGameObject);

				AudioChannelController audioController = audioGameObject.AddComponent<AudioChannelController>();
				// SetUp runs right after AddComponent, before the component's Start, so Start
				// applies these loop and volume values to the AudioSource.
				audioController.SetUp(audioChannelElement);
				channelsDictionary.Add(audioChannelElement.name, audioController);
			} else
			{
				Debug.LogWarning("Audio Channel " + audioChannelElement.name + " already exists");
			}
		}

		public void RemoveChannel(string channel)
		{
			if(channelsDictionary.ContainsKey(channel))
			{
				UnityEngine.Object.Destroy(channelsDictionary[channel].gameObject);
				channelsDictionary.Remove(channel);
			} else
			{
				Debug.LogWarning("Audio Channel " + channel + " doesn't exist");
			}
		}

		private void RemoveListeners()
		{
			AudioEventList.ChangeAudio.Remove(ChangeAudioHandler);
			AudioEventList.ChangeAudioSettings.Remove(ChangeAudioSettingsHandler);
			AudioEventList.StopAudio.Remove(StopAudioHandler);
		}

		private void AddListeners()
		{
			AudioEventList.ChangeAudio.Add(ChangeAudioHandler);
			AudioEventList.ChangeAudioSettings.Add(ChangeAudioSettingsHandler);
			AudioEventList.StopAudio.Add(StopAudioHandler);
		}

		/// <summary>Change the audio settings of an audio channel.</summary>
		private void ChangeAudioSettingsHandler(SoundSettingsParameters settings)
		{
			var channel = settings.channel;

			// The new volume is only a target for the channel's next fade-in; an unknown channel
			// skips it, but EnableAudio still runs.
			if(channelsDictionary.ContainsKey(channel))
				channelsDictionary[channel].volume = settings.volume;
			EnableAudio(settings.enableAudio, channel);
		}

		/// <summary>Turn the audio on and off for an audio channel.</summary>
		private void EnableAudio(bool on, string channel = "")
		{
			if(on)
			{
				// Re-adding the listeners restores the ChangeAudio subscription that disabling
				// removed.
				AddListeners();
				// A null or empty channel name applies to every channel.
				if(string.IsNullOrEmpty(channel))
				{
					channelsDictionary.Values.ToList().ForEach(x =>
					{
						x.ResumeAudio();
					});
				} else
				{
					if(channelsDictionary.ContainsKey(channel))
					{
						channelsDictionary[channel].ResumeAudio();
					}
				}
			} else
			{
				// Only ChangeAudio is removed, so settings and stop events still arrive while
				// audio is off.
				AudioEventList.ChangeAudio.Remove(ChangeAudioHandler);
				if(string.IsNullOrEmpty(channel))
				{
					channelsDictionary.Values.ToList().ForEach(x =>
					{
						x.StopAudio();
					});
				} else
				{
					if(channelsDictionary.ContainsKey(channel))
					{
						channelsDictionary[channel].StopAudio();
					}
				}
			}
		}

		/// <summary>Change an audio channels clip.</summary>
		private void ChangeAudioHandler(ChangeAudioParameters audioParameters)
		{
			if(channelsDictionary.ContainsKey(audioParameters.channel))
			{
				channelsDictionary[audioParameters.channel].ChangeAudioClip(audioParameters.clip);
			} else
			{
				Debug.LogWarning("No Audio Channel - " + audioParameters.channel);
			}
		}

		/// <summary>Stop an audio channel.</summary>
		private void StopAudioHandler(string channel)
		{
			if(channelsDictionary.ContainsKey(channel))
			{
				channelsDictionary[channel].StopAudio();
			} else
			{
				Debug.LogWarning("No Audio Channel - " + channel);
			}
		}
	}
}
