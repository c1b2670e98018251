/*
 * Numbers vital-sign settings with every code from 1 through 27 written out and no gaps, so moving
 * a member does not change any value.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum IXMVitalPropertyTag
    {
        Status = 1,
        AuthenticationMode = 2,
        Wiegand = 3,
        DuressStatus = 4,
        CaptureImage = 5,
        VitalSignsMainTag = 6,
        VitalSign = 7,
        MinThreshold = 8,
        MaxThreshold = 9,
        MeasureMode = 10,
        QRCodeTimeDuration = 11,
        DataLogging = 12,
        DisplayResultOnScreen = 13,
        CalculationTimeout = 14,
        UserDeclaration = 15,
        UserDeclarationsMainTag = 16,
        Question = 17,
        Answer = 18,
        NotInRangeMessage = 19,
        NotInRangeMsgTimeout = 20,
        VisitorMode = 21,
        CustomMsgForVisitor = 22,
        CustomMsgTimeout = 23,
        NotInRangeForVisitor = 24,
        RemoveMaskWarningMsg = 25,
        RemoveMaskWarningMsgTimeout = 26,
        /// <summary>
        /// AdvancedAuthenticationMode holds 27, the highest code, so a new member needs 28 or more
        /// to avoid sharing a value with an existing one.
        /// </summary>
        AdvancedAuthenticationMode = 27
    }
}
