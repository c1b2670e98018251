namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access customize capacity  setting on device and its various 
    /// peoperties 
    /// </summary>
    public interface ICustomizeCapacity
    {
        /// <summary>
        /// Gets and Sets Maximum transaction log capacity
        /// </summary>
        int MaxTransactionLogCapacity { get; set; }

        /// <summary>
        /// Gets and Sets Maximum verified template capacity
        /// </summary>
        int MaxVerifyTemplateCapacity { get; set; }
    }
}
