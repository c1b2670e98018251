using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// This command supports to get or set the output wiegand configuration option.
    /// In order to configure this settings, we need to set the option value for the desired settings please refer to below notation.
    /// IXM Legacy Unit Applicable for : 
    /// T20 , T10 , NGT ,S20 ,B10/B20/C10/H10/M10,G10/G20 , G40,IXM-FautCard Terminal
    /// 2806 Family Applicable for : 
    /// P4B ,P2B,P4C ,P2C,P2CPro, P2CProW, M2V,M2VPro,M2Vw,M2VWPro,P4M
    /// U10,U20,D20,D30 Applicable for :
    /// TcN10, TcA10, TcA20, TcA20Pro , TcA20L , D30, D30CPlus , D30CPlusW , N10, IXM+ and IXM-C 
    /// </summary>
    public interface IOutputWiegand
    {
        /// <summary>
        /// Specifies the wiegand output present or not for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release 
        /// T&A - from very first release 
        /// This field is applicable for both WiegandSettings and TimeAttendance Settings Commands
        /// True - Enable, False - Disable
        /// </summary>
        bool WiegandOutputStatus { get; set; }

        /// <summary>
        /// Specifies the wiegand output id of heartbeat signal for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release 
        /// T&A - from very first release 
        /// in case of IXM legacy units this field is applicable for TimeAttendance Settings Commands
        /// -1  - disabled , 0~4095 ID ;
        /// </summary>
        sbyte HeartBeatId { get; set; }

        /// <summary>
        /// Specifies the wiegand output heartbeat interval for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release 
        /// T&A - from very first release 
        /// in case of IXM legacy units this field is applicable for TimeAttendance Settings Commands
        /// 1~255 second
        /// </summary>
        byte HeartBeatInterval { get; set; }

        /// <summary>
        /// Specifies the wiegand output id of verification pass for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release 
        /// T&A - from very first release 
        /// in case of IXM legacy units this field is applicable for TimeAttendance Settings Commands
        /// 0~15 ID
        /// </summary>
        byte VerificationPassId { get; set; }

        /// <summary>
        /// Specifies the wiegand output id of verification not pass for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release 
        /// T&A - from very first release 
        /// in case of IXM legacy units this field is applicable for TimeAttendance Settings Commands
        /// 0~15 ID
        /// </summary>
        byte VerificationFailId { get; set; }

        /// <summary>
        /// Specifies the wiegand output id of identification pass for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release
        /// T&A - from very first release 
        /// in case of IXM legacy units this field is applicable for TimeAttendance Settings Commands
        /// 0~15 ID
        /// </summary>
        byte IdentificationPassId { get; set; }

        /// <summary>
        /// Specifies the wiegand output id of identification fail for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release 
        /// T&A - from very first release 
        /// in case of IXM legacy units this field is applicable for TimeAttendance Settings Commands
        /// 0~15 ID
        /// </summary>
        byte IdentificationFailId { get; set; }

        /// <summary>
        /// Specifies the wiegand output id of duress id for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release 
        /// T&A - from very first release 
        /// in case of IXM legacy units this field is applicable for TimeAttendance Settings Commands
        /// -1 - disabled , 0~15 ID
        /// </summary>
        sbyte DuressId { get; set; }

        /// <summary>
        /// Specifies the wiegand output id of antishock for 
        /// IXM Legacy Unit - after 2.4 Firmware 
        /// 2806 Family - from very first release 
        /// T&A - from very first release 
        /// in case of IXM legacy units this field is applicable for TimeAttendance Settings Commands
        /// -1 - disabled , 0~15 ID
        /// </summary>
        sbyte AntishockId { get; set; }

        /// <summary>
        /// Specifies in which output wiegand we want to apply the above settings.
        /// </summary>
        OutputWiegandID OutputWiegandId { get; set; }

        /// <summary>
        /// Only Applies to T&A : Heartbeat bit value
        /// </summary>
        WiegandIdBitValue HeartBeatIdValue { get; set; }

        /// <summary>
        /// Only Applies to T&A : Antishock bit value
        /// </summary>
        WiegandIdBitValue AntiShockIdValue { get; set; }        

        /// <summary>
        /// Only Applies to T&A : card not found IDvalue of heartBeat bit value in the sequence of heartbeat , card not found ,antishock messages
        /// </summary>
        byte CardNotFoundIdValue { get; set; }

        /// <summary>
        /// For Mask Device Only : Wiegand Output For Thermal Authentication
        /// </summary>
        byte? ThermalAuthentication { get; set; }

        /// <summary>
        /// For Mask Device and IXM Vital Device Only : Wiegand Output For Mask Not detected Authentication
        /// </summary>
        byte MaskNotDetected { get; set; }

        /// <summary>
        /// For IXM Vital Device Only : Wiegand Output For Vitals Not In Range
        /// </summary>
        byte? VitalsNotInRange { get; set; }

        /// <summary>
        /// For All Device :  Wiegand Output For Invalid Attestation On Image Upload
        /// </summary>
        byte InvalidAttestation { get; set; }        
    }
}
