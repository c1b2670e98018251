/*
 * Copies the fields of an IWiegand into a plain settable object for UI use, casting the format
 * type to WiegandTypeOptions and converting the two parity-bit dictionaries through the shared
 * InvixiumIntegrationParent instance. The parameterless constructor and a null argument both leave
 * every property at its default.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using IR.Integration.Util;

namespace InvixiumBiometricPlugin
{
    public class WiegandValuesUIStore
    {
        public WiegandValuesUIStore()
        { }

        public WiegandValuesUIStore(IWiegand wiegandValues)
        {
            if (wiegandValues != null)
            {
                // The cast does no range check, so a numeric type value not defined in
                // WiegandTypeOptions is kept as an unnamed enum value.
                WiegandType = (WiegandTypeOptions)wiegandValues.WiegandType;
                Id = wiegandValues.Id;
                NoOfBits = wiegandValues.NoOfBits;

                Name = wiegandValues.Name;
                AlternetFacilityCode = wiegandValues.AlternetFacilityCode;
                AlternetFCodeForCustom = wiegandValues.AlternetFCodeForCustom;

                // Mask and skeleton arrays are taken as returned by the source properties, with no
                // length or null check.
                IdBitsMask = wiegandValues.IdBitsMask;
                OddParityMask = wiegandValues.OddParityMask;
                EvenParityMask = wiegandValues.EvenParityMask;
                IssueLevelMask = wiegandValues.IssueLevelMask;
                FacilityCodeMask = wiegandValues.FacilityCodeMask;
                UserFieldsMask = wiegandValues.UserFieldsMask;

                WiegandSkeleton = wiegandValues.WiegandSkeleton;


                // Each parity dictionary is converted only when present; a null source dictionary
                // stays null here instead of becoming empty, so UI code must check for null.
                BitsForOddParityMaskCalc = wiegandValues.BitsForOddParityMaskCalc == null ? null :
                    InvixiumIntegrationParent.GetInstance().GetWiegandValuesForUI(wiegandValues.BitsForOddParityMaskCalc);

                BitsForEvenParityMaskCalc = wiegandValues.BitsForEvenParityMaskCalc == null ? null :
                    InvixiumIntegrationParent.GetInstance().GetWiegandValuesForUI(wiegandValues.BitsForEvenParityMaskCalc);


            }
        }

        public WiegandTypeOptions WiegandType { get; set; }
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


        public XmlDictionary<int, byte[]> BitsForOddParityMaskCalc { get; set; }
        public XmlDictionary<int, byte[]> BitsForEvenParityMaskCalc { get; set; }
    }
}
