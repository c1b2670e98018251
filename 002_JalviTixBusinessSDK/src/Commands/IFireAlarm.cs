namespace JalviTix.Business.SDK.Commands
{
    /// <summary>
    /// Provides interface to access fire alarm configuration on device to enable or disable  fire alarm on IXM Web.
    /// </summary>
    public interface IFireAlarm
    {
        /// <summary>
        ///  Gets and sets the Fire Alarm Status. 
        /// 
        ///  true : Enabled
        ///  
        ///  false : Disabled
        /// </summary>
        bool FireAlarmStatus { get; set; }
    }
}
