/*
 * Describes one Wiegand card format as a mutable model for IWiegand. It holds the type, id, bit
 * count, name, alternate facility codes, byte masks, a skeleton, and maps of bits used for parity
 * calculation. One constructor fills it from another IWiegand by assigning each value straight
 * across. The other fills it from a WiegandValuesUIStore, casting the type and converting both
 * parity-calculation maps. A null source in either constructor leaves every property at its
 * default.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace InvixiumBiometricPlugin.Models.BiometricsSDK
{
    public class WiegandValues : IWiegand
    {
        public WiegandType WiegandType { get; set; }
        public sbyte Id { get; set; }
        public ushort NoOfBits { get; set; }
        public string Name { get; set; }
        public long AlternetFacilityCode { get; set; }
        public long AlternetFCodeForCustom { get; set; }
        public byte[] IdBitsMask { get; set; }
        public byte[] OddParityMask { get; set; }
        public byte[] EvenParityMask { get; set; }
        public byte[] IssueLevelMask { get; set; }
        public byte[] FacilityCodeMask { get; set; }
        public byte[] UserFieldsMask { get; set; }
        public byte[] WiegandSkeleton { get; set; }
        public System.Collections.Generic.Dictionary<int, byte[]> BitsForOddParityMaskCalc { get; set; }
        public System.Collections.Generic.Dictionary<int, byte[]> BitsForEvenParityMaskCalc { get; set; }
        // Read from the card format file; the reader has no field for them, so they stay here.
        public sbyte LeadingParityBitCount { get; set; }
        public System.Collections.Generic.Dictionary<int, byte[]> IdValuesByteArr { get; set; }

		public WiegandValues() { }
        /// <summary>
        /// Stores the references the source returns, with no clone made here. LeadingParityBitCount
        /// and IdValuesByteArr are not set by this constructor and keep their defaults.
        /// </summary>
        public WiegandValues(IWiegand wiegandValues)
        {
            if (wiegandValues != null)
            {
                WiegandType = wiegandValues.WiegandType;
				Id = wiegandValues.Id;
                NoOfBits = wiegandValues.NoOfBits;
                Name = wiegandValues.Name;
                AlternetFacilityCode = wiegandValues.AlternetFacilityCode;
				AlternetFCodeForCustom = wiegandValues.AlternetFCodeForCustom;
                IdBitsMask = wiegandValues.IdBitsMask;
				OddParityMask = wiegandValues.OddParityMask;
				EvenParityMask = wiegandValues.EvenParityMask;
				IssueLevelMask = wiegandValues.IssueLevelMask;
				FacilityCodeMask = wiegandValues.FacilityCodeMask;
				UserFieldsMask = wiegandValues.UserFieldsMask;
				WiegandSkeleton = wiegandValues.WiegandSkeleton;
				BitsForOddParityMaskCalc = wiegandValues.BitsForOddParityMaskCalc;
                BitsForEvenParityMaskCalc = wiegandValues.BitsForEvenParityMaskCalc;
            }
        }
        
        /// <summary>
        /// As with the IWiegand copy, LeadingParityBitCount and IdValuesByteArr are left unset
        /// here.
        /// </summary>
        public WiegandValues(WiegandValuesUIStore wiegandValues)
        {
            if (wiegandValues != null)
            {
                // The explicit cast keeps the underlying number. A number with no matching
                // WiegandType member is stored without error.
                WiegandType = (WiegandType)wiegandValues.WiegandType;
                Id = wiegandValues.Id;
                NoOfBits = wiegandValues.NoOfBits;
                Name = wiegandValues.Name;
                AlternetFacilityCode = wiegandValues.AlternetFacilityCode;
                AlternetFCodeForCustom = wiegandValues.AlternetFCodeForCustom;
                IdBitsMask = wiegandValues.IdBitsMask;
                OddParityMask = wiegandValues.OddParityMask;
                EvenParityMask = wiegandValues.EvenParityMask;
                IssueLevelMask = wiegandValues.IssueLevelMask;
                FacilityCodeMask = wiegandValues.FacilityCodeMask;

                UserFieldsMask = wiegandValues.UserFieldsMask;
                WiegandSkeleton = wiegandValues.WiegandSkeleton;

                // Only the two parity-calculation maps pass through the shared
                // InvixiumIntegrationParent.Instance converter; every mask above is assigned
                // unchanged. A null map stays null and never reaches the converter.
                BitsForOddParityMaskCalc = (wiegandValues.BitsForOddParityMaskCalc == null) ? null : InvixiumIntegrationParent.Instance.GetWiegandValuesForSendingToDevice(wiegandValues.BitsForOddParityMaskCalc);
                BitsForEvenParityMaskCalc = (wiegandValues.BitsForEvenParityMaskCalc == null) ? null : InvixiumIntegrationParent.Instance.GetWiegandValuesForSendingToDevice(wiegandValues.BitsForEvenParityMaskCalc);
            }
        }
    }
}
