using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the properties of audio file configuration   
    /// </summary>
    public interface IAudio
    {
        /// <summary>
        /// Gets or sets the event that should the audio file should play such as 
        /// attestation capture, attestation not detected, body temp high etc.,
        /// </summary>
        AudioEvent AudioEvent { get; set; }

        /// <summary>
        /// Gets or sets the file name with .mp3 extension
        /// <remarks>
        /// If the desirable event is for text to speech enabled and the
        /// <see cref="EnableTextToSpeech"/> is set to true
        /// otherwise <see cref="EnableTextToSpeech"/> is set to false
        /// </remarks>
        /// </summary>
        string AudioFile { get; set; }

        /// <summary>
        /// Gets or sets whether text to speech is enabled
        /// </summary>
        bool EnableTextToSpeech { get; set; }

        /// <summary>
        /// Gets or sets the text to be converted to voice
        /// <remarks>
        /// Blank the <see cref="AudioFile"/>
        /// if <see cref="EnableTextToSpeech"/> is set to false
        /// otherwise keep the file name
        /// It should be a valid .mp3 file
        /// </remarks>
        /// </summary>
        string TextToPlay { get; set; }

        /// <summary>
        /// Gets or sets the volume value between 
        /// 0 - 31, the device is having a capacity to support upto 31
        /// 31 = 100% and 0 = 0%
        /// </summary>
        uint Volume { get; set; }

    }
}
