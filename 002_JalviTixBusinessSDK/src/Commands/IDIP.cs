namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access device DIP interface configuration on IXM Web.
    /// </summary>
    /// 
    public interface IDIP
    {
        /// <summary>
        ///  Gets and sets the DIP interface service status.
        /// </summary>
        bool EnableDIP { get; set; }

        /// <summary>
        /// Gets and sets the device SSL status.
        /// </summary>
        bool SSLStatus { get; set; }

        /// <summary>
        ///  Gets and sets the DIP interface service port number.
        /// </summary>
        uint ServerPort { get; set; }

        /// <summary>
        ///  Gets and sets the DIP interface service IP address.
        /// </summary>
        string ServerIP { get; set; }

        /// <summary>
        ///  Gets and sets the DIP interface interface type.
        /// </summary>
        string InterfaceNameType { get; set; }

        /// <summary>
        ///  Gets and sets the DIP interface interface version.
        /// </summary>
        byte InterfaceVersion { get; set; }

        /// <summary>
        ///  Gets and sets the DIP interface interface name version.
        /// </summary>
        string InterfaceNameVersion { get; set; }

        /// <summary>
        ///  Gets and sets the DIP interface channel.
        /// </summary>
        string Channel { get; set; }

        /// <summary>
        ///  Gets and sets the debug level
        /// </summary>
        bool DebugLevel { get; set; }

        /// <summary>
        ///  Gets and sets the time out
        /// </summary>
        byte Timeout { get; set; }

        /// <summary>
        /// Gets and sets the  Visitor prefix
        /// </summary>
        bool? VisitorMode { get; set; }

        /// <summary>
        /// Gets and sets the  Enable Prefix
        /// </summary>
        bool EnablePrefix { get; set; }

        /// <summary>
        /// Gets and sets the  Prefix Fkey 1 option
        /// </summary>
        byte PrefixFkey1 { get; set; }

        /// <summary>
        ///  Gets and sets the  Prefix Fkey 2 option
        /// </summary>
        byte PrefixFkey2 { get; set; }

        /// <summary>
        /// Gets and sets the  Prefix FkeyOther option
        /// </summary>
        byte PrefixFkeyOther { get; set; }
    }
}
