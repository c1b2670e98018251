namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// One job code. The ID is an unsigned 32-bit value, so it runs from 0 to 4294967295.
    /// </summary>
    public interface IJobcode
    {
        /// <summary>
        /// 32-bit job code
        /// </summary>
        uint JobCodeId { get; set; }

        /// <summary>
        /// Job code name
        /// </summary>
        string JobCodeName { get; set; }
    }
}
