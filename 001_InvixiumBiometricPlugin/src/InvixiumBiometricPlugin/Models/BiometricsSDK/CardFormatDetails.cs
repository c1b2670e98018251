namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
	/// <summary>
	/// Represents the model of Card Format Details
	/// </summary>
	public class CardFormatDetails
	{
		/// <summary>
		/// A new instance starts disabled with an unset format detail. Nothing here ties the flag
		/// to the detail being present.
		/// </summary>
		bool isEnabled;
		WiegandValues cardFormatDetail;

		/// <summary>
		/// Specifies whether enabling the card format.
		/// </summary>
		public bool IsEnabled
		{
			get { return this.isEnabled; }
			set { this.isEnabled = value; }
		}

		/// <summary>
		/// Specifies the format details of the card.
		/// </summary>
		public WiegandValues CardFormatDetail
		{
			get { return this.cardFormatDetail; }
			set { this.cardFormatDetail = value; }
		}

		/// <summary>
		/// The name the format is shown under.
		/// </summary>
		public string CardFormatName { get; set; }
	}
}
