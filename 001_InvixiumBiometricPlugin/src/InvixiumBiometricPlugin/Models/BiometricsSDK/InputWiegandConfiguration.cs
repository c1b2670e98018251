namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
	using System.Collections.Generic;
	using global::JalviTix.Business.SDK.Commands;

	/// <summary>
	/// Represents the model of <see cref="InputWiegandConfiguration">Input Wiegand Configuration.</see>
	/// </summary>
	public class InputWiegandConfiguration : IInputWiegandConfiguration
	{
		/// <summary>
		/// This is an int, not a bool, so any value it receives passes through unchanged.
		/// </summary>
		int isWiegandEnabled;
		bool wiegandPassthruStatus;
		bool cardPassthruStatus;
		ICollection<IInputWiegand> inputWiegands;

		/// <summary>
		/// Constructor of <see cref="InputWiegandConfiguration">Wiegand Input Configuration</see>
		/// </summary>
		public InputWiegandConfiguration()
		{

		}

		/// <summary>
		/// Representing Parameterised constructor of <see cref="InputWiegandConfiguration">Wiegand Input Configuration</see>
		/// </summary>
		/// <param name="inputWiegandConfiguration">Object of <see cref="IInputWiegandConfiguration">IInputWiegandConfiguration</see></param>
		public InputWiegandConfiguration(IInputWiegandConfiguration inputWiegandConfiguration)
		{
			// There is no null check, so a null source throws NullReferenceException.
			this.IsWiegandEnabled = inputWiegandConfiguration.IsWiegandEnabled;
			this.WiegandPassthruStatus = inputWiegandConfiguration.WiegandPassthruStatus;
			this.CardPassthruStatus = inputWiegandConfiguration.CardPassthruStatus;
			// This assigns the same collection reference rather than copying it. Adding to or
			// removing from either object's list changes the other's, and a null source collection
			// stays null.
			this.InputWiegands = inputWiegandConfiguration.InputWiegands;
		}

		/// <summary>
		/// Specifies whether wiegand is enabled.
		/// </summary>
		public int IsWiegandEnabled
		{
			get { return this.isWiegandEnabled; }
			set { this.isWiegandEnabled = value; }
		}

		/// <summary>
		/// Specifies whether wiegand pass through status.
		/// </summary>
		public bool WiegandPassthruStatus
		{
			get { return this.wiegandPassthruStatus; }
			set { this.wiegandPassthruStatus = value; }
		}

		/// <summary>
		/// Specifies whether card pass through status.
		/// </summary>
		public bool CardPassthruStatus
		{
			get { return this.cardPassthruStatus; }
			set { this.cardPassthruStatus = value; }
		}

		/// <summary>
		/// Specifies the collection of <see cref="InputWiegand"/> of <see cref="InputWiegandConfiguration"/>.
		/// </summary>
		public ICollection<IInputWiegand> InputWiegands
		{
			get { return this.inputWiegands; }
			set { this.inputWiegands = value; }
		}

		/// <summary>
		/// Specifies overriden tostring method of <see cref="InputWiegandConfiguration">Wiegand Input Configuration</see>
		/// </summary>
		public override string ToString()
		{
			// The summary formats only the wiegand pass-through flag. The enabled value, card
			// pass-through and input entries are left out.
			return string.Format(SDKConstants.STR_CONST_T_OUTPUT_WIEGAND, this.WiegandPassthruStatus);
		}
	}
}
