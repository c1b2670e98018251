namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
	using global::JalviTix.Business.SDK.Commands;
	using global::JalviTix.Business.SDK.Data;

	/// <summary>
	/// Represents the model of <see cref="InputWiegand">Input Wiegand.</see>
	/// </summary>
	public class InputWiegand : IInputWiegand
	{
		/// <summary>
		/// The id is signed, so negative values can be stored.
		/// </summary>
		sbyte wiegandId;
		bool wiegandInputStatus;
		bool verifyFacilityCode;
		ProxCardMode proxCardMode;

		/// <summary>
		/// Represents the constructor of wiegand input.
		/// </summary>
		public InputWiegand()
		{
		}

		/// <summary>
		/// Representing Parameterised constructor of <see cref="InputWiegand">Wiegand Input</see>
		/// </summary>
		/// <param name="inputWiegand">Object of <see cref="IInputWiegand">IInputWiegand</see></param>
		public InputWiegand(IInputWiegand inputWiegand)
		{
			// There is no null check here, unlike in OutputWiegand, so a null source throws
			// NullReferenceException.
			this.WiegandId = inputWiegand.WiegandId;
			this.WiegandInputStatus = inputWiegand.WiegandInputStatus;
			this.VerifyFacilityCode = inputWiegand.VerifyFacilityCode;
			this.ProxCardMode = inputWiegand.ProxCardMode;
		}

		/// <summary>
		/// Specifies wiegand Id.
		/// </summary>
		public sbyte WiegandId
		{
			get { return this.wiegandId; }
			set { this.wiegandId = value; }
		}

		/// <summary>
		/// Specifies whether wiegand input enrolled status.
		/// </summary>
		public bool WiegandInputStatus
		{
			get { return this.wiegandInputStatus; }
			set { this.wiegandInputStatus = value; }
		}

		/// <summary>
		/// Specifies verification of facility code.
		/// </summary>
		public bool VerifyFacilityCode
		{
			get { return this.verifyFacilityCode; }
			set { this.verifyFacilityCode = value; }
		}

		/// <summary>
		/// Specifies prox card mode.
		/// </summary>
		public ProxCardMode ProxCardMode
		{
			get { return this.proxCardMode; }
			set { this.proxCardMode = value; }
		}

		/// <summary>
		/// Specifies overriden tostring method of <see cref="InputWiegand">Wiegand Input</see>
		/// </summary>
		public override string ToString()
		{
			// The four joined constants must hold placeholders {0} to {3} in the order id, status,
			// facility-code flag, prox mode.
			return string.Format(
				SDKConstants.STR_CONST_T_CONFIGURATION_WIEGAND_Id
				+ SDKConstants.STR_CONST_T_Wiegand_INPUT_STATUS
				+ SDKConstants.STR_CONST_T_VERIFY_CODE
				+ SDKConstants.STR_CONST_T_PROX_CARD_MODE,
				this.WiegandId, this.WiegandInputStatus, this.VerifyFacilityCode, this.ProxCardMode);
		}
	}
}
