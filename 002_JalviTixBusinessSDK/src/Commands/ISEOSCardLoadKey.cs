namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Initial keys for a new SEOS card: one each for encryption, MAC and authentication.
    /// </summary>
    public interface ISEOSCardLoadKey
    {
        /// <summary>
        /// Default encryption key used as initial key for a new card
        /// </summary>
        byte[] EncKey { get; set; }

        /// <summary>
        /// Default mac key used as initial key for a new card
        /// </summary>
        byte[] MacKey { get; set; }

        /// <summary>
        /// Default authentication key used as initial key for a new card
        /// </summary>
        byte[] AuthKey { get; set; }
    }
}
