/*
 * Describes a Wiegand format. It holds a type, a signed id, a bit count and a name. It also holds
 * several byte-array masks and a skeleton, and two int-keyed tables of byte arrays for odd and
 * even parity.
 */
using System.Collections.Generic;
using JalviTix.Business.SDK.Data;

namespace JalviTix.Business.SDK.Commands
{
    public interface IWiegand
    {
        WiegandType WiegandType { get; set; }
        sbyte Id { get; set; }
        ushort NoOfBits { get; set; }
        string Name { get; set; }
        long AlternetFacilityCode { get; set; }
        long AlternetFCodeForCustom { get; set; }
        byte[] IdBitsMask { get; set; }
        byte[] OddParityMask { get; set; }
        byte[] EvenParityMask { get; set; }
        byte[] IssueLevelMask { get; set; }
        byte[] FacilityCodeMask { get; set; }
        byte[] UserFieldsMask { get; set; }
        byte[] WiegandSkeleton { get; set; }
        /// <summary>
        /// The two parity tables are keyed by int and map each key to a byte array; the interface
        /// does not fix their sizes or contents.
        /// </summary>
        Dictionary<int, byte[]> BitsForOddParityMaskCalc { get; set; }
        Dictionary<int, byte[]> BitsForEvenParityMaskCalc { get; set; }
    }
}
