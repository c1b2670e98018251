namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Result of an identification request, with the ID of the matched or captured user.
    /// </summary>
    public interface IIdentifyUserRecord
    {
        /// <summary>
        /// Fetch identification results
        /// </summary>
        bool Result { get; set; }
        
        /// <summary>
        /// Employee id or PIN of the user capture or enrolled
        /// </summary>
        string UserRecordID { get; set; }
    }
}
