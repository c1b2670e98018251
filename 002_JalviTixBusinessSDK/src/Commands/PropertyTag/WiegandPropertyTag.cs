/*
 * Codes run 1 to 6. NoOfBits then restarts at 19 through BitsForEvenParityMaskCalc 25, and
 * FacilityCode to AlternateFCode take 35 to 37.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum WiegandPropertyTag
    {
        WiegandData = 1,
        WiegandType,
        Id,
        Name,
        AlternetFacilityCode,
        IdBitsMask,

        NoOfBits = 19,
        OddParityMask,
        EventParityMask,
        UserFieldsMask,
        WiegandSkeleton,

        BitsForOddParityMaskCalc,
        BitsForEvenParityMaskCalc,
        FacilityCode = 35,
        IssueLevel,
        AlternateFCode
    }
}
