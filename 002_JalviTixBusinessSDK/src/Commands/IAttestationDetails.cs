using JalviTix.Business.SDK.Data;
using System.Collections.Generic;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Represents the required properties for attestation details
    /// </summary>
    public interface IAttestationDetails
    {
        /// <summary>
        /// Gets or sets the attestation status
        /// true - enable attestion
        /// false- disable attestation
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        /// Gets or set list of questions with answer
        /// </summary>
        List<IQuestionWithAnswer> QuestionsWithAnswer { get; set; }

        /// <summary>
        /// Gets or sets the wiegand transmit status
        /// true - send wiegand on failure
        /// false - not transmit on failure
        /// </summary>
        bool Wiegand { get; set; }

        /// <summary>
        /// Gets or sets the duress status
        /// true - duress allowed on failure and logging
        /// false - duress disabled
        /// </summary>
        bool DuressStatus { get; set; }

        /// <summary>
        /// Gets or sets the capture image status
        /// true - enable image capture
        /// false - image capture not allowed
        /// </summary>
        bool CaptureImage { get; set; }

        /// <summary>
        /// Gets or sets the mode
        /// true - authenticate before attestation
        /// false - authenticate after 
        /// </summary>
        AttestationAuthenticationMode Mode { get; set; }

        /// <summary>
        /// Gets or sets the measure mode
        /// true - take QR input in Fahrenheit
        /// false - take QR input in Celsius
        /// </summary>
        AttestationMeasureMode MeasureMode { get; set; }

        /// <summary>
        /// Gets or sets the QR mandatory
        /// true - attestaion is mandatory
        /// false - attestation is optional
        /// </summary>
        AttestationMode AQMode { get; set; }

        /// <summary>
        /// Gets or sets the QR code valid time
        /// range is 0-99:00:00 (hh:mm:ss)
        /// </summary>
        int QRCodeValidTime { get; set; }

        /// <summary>
        /// Gets or sets the data logging
        /// true - attestation data will log
        /// false - not log
        /// </summary>
        bool DataLogging { get; set; }

        /// <summary>
        /// Custom msg for invalid attestation
        /// </summary>
        string CustomMsgForInvalidAttestation { get; set; }

        /// <summary>
        /// Custom msg for invalid attestation Display Timeout
        /// value is one to fifteen seconds
        /// </summary>
        byte CustomMsgForInvalidAttestationDisplayTimeout { get; set; }


        /// <summary>
        /// Gets or sets the attestation status for authentication failed and visitor
        /// true - attestation will happen in this case
        /// false - attestation will not happen in this case
        /// </summary>
        bool AttestationOnAuthenticationFailOrVisitor { get; set; }

        /// <summary>
        /// Get or set Custom Msg For Visitor
        /// </summary>
        string CustomMsgForVisitor { get; set; }

        /// <summary>
        /// Custom Visitor Msg Timeout
        /// </summary>
        byte CustomVisitorMsgTimeout { get; set; }

        /// <summary>
        /// Custom Msg For Visitor With Invalid Attestation
        /// </summary>
        string CustomMsgForVisitorWithInvalidAttestation { get; set; }

        /// <summary>
        /// Gets or sets the attestation response timeout
        /// range is 0-99:00:00 (hh:mm:ss)
        /// </summary>
        int AttestationResponseTimeout { get; set; }
    }
}
