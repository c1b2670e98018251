namespace InvixiumBiometricPlugin.Models
{
	using global::InvixiumBiometricPlugin.Models.BiometricsSDK;
	using global::System.Collections.Generic;

	public class UserRecordLocalCopy
	{
		#region Constructors

		public UserRecordLocalCopy()
		{
		}

		public UserRecordLocalCopy(string id)
		{
			this.Identifier = id;
			// This constructor leaves Cards and AllBiometricRecords null instead of the empty
			// lists the parameterless constructor gives, so callers must null-check both.
			this.Cards = null;
			this.AllBiometricRecords = null;
		}
		#endregion

		#region Fields

		public string Identifier { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public List<InvixiumCard> Cards { get; set; } = new global::System.Collections.Generic.List<InvixiumCard>();
		public string PinNumber { get; set; }
		public List<BiometricRecord> AllBiometricRecords { get; set; } = new global::System.Collections.Generic.List<BiometricRecord>();

		/// <summary>
		/// any non-zero value means these biometric records should NOT be blocked!
		/// <para>0 == blocked user</para>
		/// <para>1 == super user</para>
		/// <para>other number (often 63) == everyone</para>
		/// </summary>
		public int AccessSchedule { get; set; } = 63;
		public int CardType { get; set; } = 0;
		public int AccessRule { get; set; } = 0;

		/// <summary>
		/// Used to override default option in the biometric device
		/// </summary>
		public int DoorTimeout { get; set; } = -1;
		public bool Overwrite { get; set; } = true;
		#endregion

		#region Properties
		/// <summary>
		/// The null-conditional makes a null Cards list count as no credentials; biometrics and PIN
		/// are not considered.
		/// </summary>
		public bool UserHasCredentials => this.Cards?.Count > 0;
		#endregion
	}
}
