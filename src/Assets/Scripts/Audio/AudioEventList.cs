using Assets.Scripts.Events;

namespace Assets.Scripts.Audio
{
	/// <summary>
	/// Static signalers shared by every sender and the SoundController. StopAudio carries a channel
	/// name.
	/// </summary>
	public class AudioEventList
	{
		/// <summary>Event to change the audio played.</summary>
		public static readonly Signaler<ChangeAudioParameters> ChangeAudio = new Signaler<ChangeAudioParameters>();

		/// <summary>Event to change the sound settings.</summary>
		public static readonly Signaler<SoundSettingsParameters> ChangeAudioSettings = new Signaler<SoundSettingsParameters>();

		/// <summary>Event to stop any audio.</summary>
		public static readonly Signaler<string> StopAudio = new Signaler<string>();

	}
}
