using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represent the properties of Audio Event configuration
    /// </summary>
    public interface IAudioEventConfiguration
    {
        /// <summary>
        /// Gets or sets the collection of audio file configuration list
        /// <see cref="IAudio"/>
        /// Refer <see cref="IAudio"/> for the audio
        /// configuration property
        /// </summary>
        ICollection<IAudio> AudioList { get; set; }

        /// <summary>
        /// Gets or sets the voice flag. It is stored alongside the audio list as a separate
        /// setting.
        /// </summary>
        bool Voice { get; set; }
    }
}
