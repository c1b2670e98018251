namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// One answer to an attestation question, stored with a transaction log entry. AQId identifies
    /// the question and Answer holds the yes or no reply.
    /// </summary>
    public interface ITLogAttestationData
    {
        /// <summary>
        /// AQId attestation question ID
        /// </summary>
        int AQId { get; set; }

        /// <summary>
        /// Declaration Status if user answer Yes or No
        /// </summary>
        bool Answer { get; set; }
    }
}
