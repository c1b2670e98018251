namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
	using global::JalviTix.Business.SDK.Commands;
	using global::JalviTix.Business.SDK.Data;

	/// <summary>
	/// Represents the model of <see cref="OutputWiegand">OutputWiegand.</see>
	/// </summary>
	public class OutputWiegand : IOutputWiegand
	{
		bool wiegandOutputStatus;
		/// <summary>
		/// The heartbeat, duress and anti-shock ids are signed, so negative values are allowed
		/// here. The pass/fail ids are unsigned and range from 0 to 255.
		/// </summary>
		sbyte heartBeatId;
		/// <summary>
		/// This default of 30 survives only when no source is copied, because the copy constructor
		/// overwrites it with the source value.
		/// </summary>
		byte heartBeatInterval = 30;
		byte verificationPassId;
		byte verificationFailId;
		byte identificationPassId;
		byte identificationFailId;
		sbyte duressId;
		sbyte antishockId;
		OutputWiegandID outputWiegandId;
		/// <summary>
		/// The heartbeat and anti-shock bit values start at One rather than the enum's zero value.
		/// </summary>
		WiegandIdBitValue heartBeatIdValue = WiegandIdBitValue.DeviceId;
		WiegandIdBitValue antiShockIdValue = WiegandIdBitValue.DeviceId;
		byte cardNotFoundIdValue;
		/// <summary>
		/// Thermal authentication and vitals codes are nullable, so null can mean "not set", which
		/// is distinct from 0. The mask and attestation codes have no such state.
		/// </summary>
		byte? thermalAuthentication;
		byte maskNotDetected;
		byte? vitalsNotInRange;
		byte invalidAttestation;

		/// <summary>
		/// Constructor of <see cref="OutputWiegand">OutputWiegand</see>
		/// </summary>
		public OutputWiegand()
		{

		}

		/// <summary>
		/// Representing Parameterised constructor of <see cref="OutputWiegand">OutputWiegand</see>
		/// </summary>
		/// <param name="outputWiegand">Object of <see cref="IOutputWiegand">IOutputWiegand</see></param>
		public OutputWiegand(IOutputWiegand outputWiegand)
		{
			// A null source is tolerated and yields an object with the field defaults: interval
			// 30, both bit values One, and every other value zero, false or null.
			if (outputWiegand != null)
			{
				this.WiegandOutputStatus = outputWiegand.WiegandOutputStatus;
				this.HeartBeatId = outputWiegand.HeartBeatId;
				this.HeartBeatInterval = outputWiegand.HeartBeatInterval;
				this.VerificationPassId = outputWiegand.VerificationPassId;
				this.VerificationFailId = outputWiegand.VerificationFailId;
				this.IdentificationPassId = outputWiegand.IdentificationPassId;
				this.IdentificationFailId = outputWiegand.IdentificationFailId;
				this.DuressId = outputWiegand.DuressId;
				this.AntishockId = outputWiegand.AntishockId;
				// Every member is copied, so an object built from a source reports the same values
				// as that source in ToString.
				this.OutputWiegandId = outputWiegand.OutputWiegandId;
				this.HeartBeatIdValue = outputWiegand.HeartBeatIdValue;
				this.AntiShockIdValue = outputWiegand.AntiShockIdValue;
				this.CardNotFoundIdValue = outputWiegand.CardNotFoundIdValue;
				this.ThermalAuthentication = outputWiegand.ThermalAuthentication;
				this.MaskNotDetected = outputWiegand.MaskNotDetected;
				this.VitalsNotInRange = outputWiegand.VitalsNotInRange;
				this.InvalidAttestation = outputWiegand.InvalidAttestation;
			}
		}

		/// <summary>
		/// Specifies whether wiegand output is enabled.
		/// </summary>
		public bool WiegandOutputStatus
		{
			get { return this.wiegandOutputStatus; }
			set { this.wiegandOutputStatus = value; }
		}

		/// <summary>
		/// Specifies heart beat id.
		/// </summary>
		public sbyte HeartBeatId
		{
			get { return this.heartBeatId; }
			set { this.heartBeatId = value; }
		}

		/// <summary>
		/// Specifies the heartbeat time interval
		/// </summary>
		public byte HeartBeatInterval
		{
			get { return this.heartBeatInterval; }
			set { this.heartBeatInterval = value; }
		}

		/// <summary>
		/// Specifies verification pass id.
		/// </summary>
		public byte VerificationPassId
		{
			get { return this.verificationPassId; }
			set { this.verificationPassId = value; }
		}

		/// <summary>
		/// Specifies verification fail id.
		/// </summary>
		public byte VerificationFailId
		{
			get { return this.verificationFailId; }
			set { this.verificationFailId = value; }
		}

		/// <summary>
		/// Specifies identification pass id.
		/// </summary>
		public byte IdentificationPassId
		{
			get { return this.identificationPassId; }
			set { this.identificationPassId = value; }
		}

		/// <summary>
		/// Specifies identification fail id.
		/// </summary>
		public byte IdentificationFailId
		{
			get { return this.identificationFailId; }
			set { this.identificationFailId = value; }
		}

		/// <summary>
		/// Specifies duress Id.
		/// </summary>
		public sbyte DuressId
		{
			get { return this.duressId; }
			set { this.duressId = value; }
		}

		/// <summary>
		/// Specifies antishock Id.
		/// </summary>
		public sbyte AntishockId
		{
			get { return this.antishockId; }
			set { this.antishockId = value; }
		}

		/// <summary>
		/// Specifies id.
		/// </summary>
		public OutputWiegandID OutputWiegandId
		{
			get { return this.outputWiegandId; }
			set { this.outputWiegandId = value; }
		}

		/// <summary>
		/// Specifies ID bit value of the heart beat.
		/// </summary>
		public WiegandIdBitValue HeartBeatIdValue
		{
			get { return this.heartBeatIdValue; }
			set { this.heartBeatIdValue = value; }
		}

		/// <summary>
		/// Specifies ID bit value of the antishock.
		/// </summary>
		public WiegandIdBitValue AntiShockIdValue
		{
			get { return this.antiShockIdValue; }
			set { this.antiShockIdValue = value; }
		}

		/// <summary>
		/// Specifies id value of the card not found.
		/// </summary>
		public byte CardNotFoundIdValue
		{
			get { return this.cardNotFoundIdValue; }
			set { this.cardNotFoundIdValue = value; }
		}
		/// <summary>
		/// Represents Thermal Authentication output wiegand value.
		/// </summary>
		public byte? ThermalAuthentication
		{
			get { return thermalAuthentication; }
			set { thermalAuthentication = value; }
		}

		/// <summary>
		/// Represents Mask Not Detected output wiegand value.
		/// </summary>
		public byte MaskNotDetected
		{
			get { return maskNotDetected; }
			set { maskNotDetected = value; }
		}

		/// <summary>
		/// Represents Vitals Not In Range output wiegand value.
		/// </summary>
		public byte? VitalsNotInRange
		{
			get { return vitalsNotInRange; }
			set { vitalsNotInRange = value; }
		}

		/// <summary>
		/// Represents Invalid Attestation output wiegand value.
		/// </summary>
		public byte InvalidAttestation
		{
			get { return invalidAttestation; }
			set { invalidAttestation = value; }
		}

		/// <summary>
		/// Specifies overriden tostring method of <see cref="OutputWiegand">OutputWiegand</see>
		/// </summary>
		public override string ToString()
		{
			// Each of the four string.Format calls numbers its placeholders from {0}, so the
			// constants joined inside one call must share one consecutive numbering that matches
			// that call's argument order. Moving a constant into another group, or reordering
			// arguments, shifts which value lands in which label.
			return string.Format(SDKConstants.STR_CONST_T_WIEGAND_OUTPUT_STATUS + SDKConstants.STR_CONST_T_WIEGAND_STATUS,
				this.WiegandOutputStatus, this.HeartBeatId) +

				string.Format(SDKConstants.STR_CONST_T_WIEGAND_HEARTBEAT_INTERVAL +
					SDKConstants.STR_CONST_T_WIEGAND_VERIFICATION_PASS_ID +
					SDKConstants.STR_CONST_T_WIEGAND_VERIFICATION_FAIL_ID +
					SDKConstants.STR_CONST_T_WIEGAND_IDENTIFICATION_PASS_ID, this.HeartBeatInterval,
					this.VerificationPassId, this.VerificationFailId, this.IdentificationPassId) +

				string.Format(SDKConstants.STR_CONST_T_WIEGAND_IDENTIFICATION_FAIL_ID +
					SDKConstants.STR_CONST_T_WIEGAND_DURESS_ID +
					SDKConstants.STR_CONST_T_WIEGAND_ANTISHOCK_ID +
					SDKConstants.STR_CONST_T_WIEGAND_OUTPUT_WIEGAND_ID +
					SDKConstants.STR_CONST_T_WIEGAND_HEARTBEAT_ID_VALUE +
					SDKConstants.STR_CONST_T_WIEGAND_ANTI_SHOCK_ID_VALUE, this.IdentificationFailId, this.DuressId,
					this.AntishockId, this.OutputWiegandId, this.HeartBeatIdValue, this.AntiShockIdValue) +

					string.Format(SDKConstants.STR_CONST_T_WIEGAND_CARD_NOT_FOUND_ID_VALUE +
					SDKConstants.STR_CONST_T_WIEGAND_MASK_NOT_DETECTED +
					SDKConstants.STR_CONST_T_WIEGAND_THERMAL_AUTHENTICATION +
					SDKConstants.STR_CONST_T_WIEGAND_VITALS_NOT_IN_RANGE +
					SDKConstants.STR_CONST_T_WIEGAND_INVALID_ATTESTATION, this.CardNotFoundIdValue, this.MaskNotDetected,
					this.ThermalAuthentication, this.VitalsNotInRange, this.InvalidAttestation);
		}
	}
}
