namespace JalviTix.Business.SDK.Commands
{
    using JalviTix.Business.SDK.Data;

    /// <summary>
    /// Provides interface to access spindrion configuration to enable or disable  spindrion host on IXM Web.
    /// </summary>
    public interface IDoorAccessConfiguration
    {
        /// <summary>
        /// Gets and sets the Door Access Configuration service status.
        /// 
        /// This attribute indicates whether the spindrion has to be enable or not.
        /// 
        /// true : Enable
        /// 
        /// false : Disable
        /// </summary>
        bool Status { get; set; }

        /// <summary>
        ///  Gets and sets the Door Unlock Duration.
        ///  
        ///  This attribute indicates Door unlock duration of device in seconds. If a user record is not set with custom door time out, then the value of this attribute is applied as door unlock duration at the time of device operation.
        /// </summary>
        uint DoorUnlockDuration { get; set; }

        /// <summary>
        ///  Gets and sets the Door Held Open.
        ///  
        ///  This attribute indicates how long the door will be open once it has been opened after successfull authentication. Please note Door Unlock Duration does not include this Door Held Open Timeout.
        /// </summary>
        uint DoorHeldOpen { get; set; }

        /// <summary>
        ///  Gets and sets the Request to Exit Time.
        ///  
        ///   This attribute indicates that if RTE is configured to be Request to Exit Switch on Door, Request to Exit Time is the time duration for which the door would remain open when the RTE switch is activated. If RTE is configured to be Request to Exit Event, this value indicates tamper wait time of the door.
        /// </summary>
        uint RequestToExitTime { get; set; }

        /// <summary>
        /// Gets and sets the  Alarm Condition.
        /// </summary>
        AlarmCondition AlarmCondition { get; set; }

        /// <summary>
        ///  Gets and sets the Enable Fire Alarm mode.
        /// </summary>
        bool EnableFireAlarmMode { get; set; }

        /// <summary>
        ///  Gets and sets the Door Schedule.
        /// </summary>
        uint DoorOpenSchedule { get; set; }

        /// <summary>
        ///  Gets and sets the RTE Mode.
        /// </summary>
        RequestToExitMode RequestToExitMode { get; set; }

        /// <summary>
        ///  Gets and sets the RTE Switch Type.
        /// </summary>
        DoorReaderStatusType RequestToExitSwitchType { get; set; }

        /// <summary>
        ///  Gets and sets the Door Type.
        /// </summary>
        DoorType DoorType { get; set; }

        /// <summary>
        ///  Gets and sets the door reader status type.
        /// </summary>
        DoorReaderStatusType DoorReaderStatusType { get; set; }

        /// <summary>
        ///  Gets and sets the Relay Type. 
        /// </summary>
        DoorReaderStatusType RelayType { get; set; }

        /// <summary>
        /// Gets and sets the  Clear Alarm
        /// </summary>
        int ClearAlarm { get; set; }

        /// <summary>
        ///  Gets and sets the Controller Type.
        /// </summary>
        DoorController DoorController { get; set; }

        /// <summary>
        /// Gets and sets to log Door Event.
        /// </summary>
        bool LogDoorEvent { get; set; }
    }
}
