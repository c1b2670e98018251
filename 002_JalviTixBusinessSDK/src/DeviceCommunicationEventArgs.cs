namespace JalviTix.Business.SDK
{
	/// <summary>
	/// DeviceCommunicationEventArgs class
	/// </summary>
	public class DeviceCommunicationEventArgs : System.EventArgs
	{
		/// <summary>
		/// Parameterless constructor leaves DataPacket and Error null until they are set.
		/// </summary>
		public DeviceCommunicationEventArgs()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DeviceCommunicationEventArgs"/> class.
		/// </summary>
		/// <param name="dataPacket">The data packet.</param>
		public DeviceCommunicationEventArgs(IDataPacket dataPacket)
		{
			// Error is not set here, so packet and error are filled in separately.
			this.DataPacket = dataPacket;
		}

		/// <summary>
		/// Gets or sets the data packet.
		/// </summary>
		/// <value>
		/// The data packet.
		/// </value>
		public IDataPacket DataPacket { get; set; }

		/// <summary>
		/// Gets or sets the error.
		/// </summary>
		/// <value>
		/// The error.
		/// </value>
		public System.Exception Error { get; set; }
	}
}
