/*
 * Carries the hardware test to run and its target product type, both set by the constructor, and
 * Serialize writes them as two tag-length-value records.
 */
using JalviTix.Business.SDK.Helper;
using System.Linq;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
   public class HardwareTest : IHardwareTest
    {
        public HardwareTest(HardwareTestType testType, HardwareTestTarget productType)
        {
            TestToPerform = testType;
            ProductType=productType;
        }
        public HardwareTestType TestToPerform {get; set;}
        public HardwareTestTarget ProductType {get;set;}

        internal static byte[] Serialize(IHardwareTest obj)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    // The casts set each value's width in the record: the test type is written as
                    // a uint and the product type as a single byte, so changing either cast
                    // changes the payload a reader must expect.
                    TLVSerializer.WriteTLV(bw, (byte)HardwareTestPropertyTag.TestToPerform, (uint)obj.TestToPerform);
                    TLVSerializer.WriteTLV(bw, (byte)HardwareTestPropertyTag.ProductType, (byte)obj.ProductType);
                }

                return ms.ToArray ();
            }
        }
    }
}
