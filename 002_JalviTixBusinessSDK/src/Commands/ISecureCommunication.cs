namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Use to get/set current communication key and default key - used for encrypt/decrypt data transferring with IXM command terminal
    /// </summary>
    public interface ISecureCommunication
    {
        /// <summary>
        /// Secured channel status
        /// True- enables secured channel with a communication key
        /// False- disables secured transfer with no key
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// 8 bytes hard-coded default communication key
        /// </summary>
        byte[] DefaultCommunicationKey { get; set; }

        /// <summary>
        /// 8 bytes custom key for data security
        /// </summary>
        byte[] UserDefinedCommunicationkey { get; set; }
        
        /// <summary>
        /// Device default key access 
        /// True - Device is in default key
        /// False - Device is using custom key
        /// </summary>
        bool IsdefaultKey { get; set; }
    }
}
