namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
	/// <summary>
	/// Labelled format pieces for the Wiegand models' ToString. The pieces joined in one
	/// string.Format call number their placeholders in that call's argument order.
	/// </summary>
	public static class SDKConstants
	{
		// InputWiegand: id, status, facility-code flag, prox mode.
		public const string STR_CONST_T_CONFIGURATION_WIEGAND_Id = "Wiegand Id: {0}, ";
		public const string STR_CONST_T_Wiegand_INPUT_STATUS = "Input Status: {1}, ";
		public const string STR_CONST_T_VERIFY_CODE = "Verify Facility Code: {2}, ";
		public const string STR_CONST_T_PROX_CARD_MODE = "Prox Card Mode: {3}";

		// InputWiegandConfiguration: pass-through status.
		public const string STR_CONST_T_OUTPUT_WIEGAND = "Wiegand Pass-through: {0}";

		// OutputWiegand, first call: output status, heartbeat id.
		public const string STR_CONST_T_WIEGAND_OUTPUT_STATUS = "Output Status: {0}, ";
		public const string STR_CONST_T_WIEGAND_STATUS = "Heartbeat Id: {1}, ";

		// OutputWiegand, second call.
		public const string STR_CONST_T_WIEGAND_HEARTBEAT_INTERVAL = "Heartbeat Interval: {0}, ";
		public const string STR_CONST_T_WIEGAND_VERIFICATION_PASS_ID = "Verification Pass Id: {1}, ";
		public const string STR_CONST_T_WIEGAND_VERIFICATION_FAIL_ID = "Verification Fail Id: {2}, ";
		public const string STR_CONST_T_WIEGAND_IDENTIFICATION_PASS_ID = "Identification Pass Id: {3}, ";

		// OutputWiegand, third call.
		public const string STR_CONST_T_WIEGAND_IDENTIFICATION_FAIL_ID = "Identification Fail Id: {0}, ";
		public const string STR_CONST_T_WIEGAND_DURESS_ID = "Duress Id: {1}, ";
		public const string STR_CONST_T_WIEGAND_ANTISHOCK_ID = "Antishock Id: {2}, ";
		public const string STR_CONST_T_WIEGAND_OUTPUT_WIEGAND_ID = "Output Wiegand Id: {3}, ";
		public const string STR_CONST_T_WIEGAND_HEARTBEAT_ID_VALUE = "Heartbeat Id Value: {4}, ";
		public const string STR_CONST_T_WIEGAND_ANTI_SHOCK_ID_VALUE = "Anti-shock Id Value: {5}, ";

		// OutputWiegand, fourth call.
		public const string STR_CONST_T_WIEGAND_CARD_NOT_FOUND_ID_VALUE = "Card Not Found Id Value: {0}, ";
		public const string STR_CONST_T_WIEGAND_MASK_NOT_DETECTED = "Mask Not Detected: {1}, ";
		public const string STR_CONST_T_WIEGAND_THERMAL_AUTHENTICATION = "Thermal Authentication: {2}, ";
		public const string STR_CONST_T_WIEGAND_VITALS_NOT_IN_RANGE = "Vitals Not In Range: {3}, ";
		public const string STR_CONST_T_WIEGAND_INVALID_ATTESTATION = "Invalid Attestation: {4}";
	}
}
