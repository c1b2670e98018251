namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    /// <summary>
    /// Codes are explicit in several blocks: the threat levels are 30 to 34, and the time slots
    /// take 9 to 16 and 18 to 29 in two time blocks.
    /// </summary>
    internal enum ThreatLevelSchedulePropertyTag
    {        
        ThreatLevelSchedule = 2,
        WeekDay,
        FirstThreatLevel = 30,
        SecondThreatLevel,
        ThirdThreatLevel,
        FourthThreatLevel,
        FifthThreatLevel,

        /// <summary>
        /// Slots 1 and 2 take codes 9 to 16; slots 3 to 5 start again at 18, so the fifth slot's
        /// FifthEndMin is 29.
        /// </summary>
        FirstStartHour = 9,
        FirstStartMin,
        FirstEndHour,
        FirstEndMin,
        SecondStartHour,
        SecondStartMin,
        SecondEndHour,
        SecondEndMin,

        ThirdStartHour = 18,
        ThirdStartMin,
        ThirdEndHour,
        ThirdEndMin,
        FourthStartHour,
        FourthStartMin,
        FourthEndHour,
        FourthEndMin,
        FifthStartHour,
        FifthStartMin,
        FifthEndHour,
        FifthEndMin,

        /// <summary>
        /// The list tags are 35 to 38, GPIOLevels is 40, Number is 41 and ThreatLevelId is 48.
        /// </summary>
        ThreatLevels = 35,
        Id,
        Name,
        AccessRuleId,
        GPIOLevels = 40,
        Number,
        ThreatLevelId = 48
    }
}
