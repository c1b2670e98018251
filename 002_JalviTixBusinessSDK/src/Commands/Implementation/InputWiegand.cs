/*
 * Converts a Wiegand input setting to and from a tag-length-value buffer: an id, an input status
 * flag, a facility-code check flag and a card mode. Serialize writes all four fields, each with a
 * different value type, and Deserialize reads each one back by tag, leaving fields without a
 * record at their defaults.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Linq;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class InputWiegand : IInputWiegand
    {
        public sbyte WiegandId { get; set; }

        public bool WiegandInputStatus { get; set; }

        public bool VerifyFacilityCode { get; set; }

        public ProxCardMode ProxCardMode { get; set; }

        public static byte[] Serialize(IInputWiegand obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    
                    // WiegandId is a signed byte. Deserialize reinterprets the first payload byte
                    // as sbyte, so a byte of 255 reads back as -1.
                    bw.WriteTLV(id: (byte)InputWiegandPropertyTag.WiegandId, value: obj.WiegandId);
                    bw.WriteTLV(id: (byte)InputWiegandPropertyTag.WiegandInputStatus, value: obj.WiegandInputStatus);
                    // VerifyFacilityCode goes out as a 0 or 1 uint, while WiegandInputStatus is
                    // passed as a bool. Both are read with BitConverter.ToBoolean, which looks
                    // only at the first byte and treats any nonzero value as true.
                    bw.WriteTLV(id: (byte)InputWiegandPropertyTag.VerifyFacilityCode, value: Convert.ToUInt32(obj.VerifyFacilityCode));
                    bw.WriteTLV(id: (byte)InputWiegandPropertyTag.ProxCardMode, value: (byte)obj.ProxCardMode);
                }

                return ms.ToArray();
            }
        }

        public static IInputWiegand Deserialize(byte[] buffer)
        {
            InputWiegand obj = new InputWiegand();

            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        byte tag = br.ReadTag();
                        int payLoadLength = br.ReadPayLoadLength();
                        byte[] payLoad = br.ReadPayLoad(payLoadLength);

                        // The tag is cast to the enum so the cases can use its names; a value with
                        // no case is skipped after its payload is consumed.
                        switch ((InputWiegandPropertyTag)tag)
                        {
                            case InputWiegandPropertyTag.WiegandId:
                                sbyte val = (sbyte)payLoad[0];
                                obj.WiegandId = val;
                                break;
                            case InputWiegandPropertyTag.WiegandInputStatus:
                                obj.WiegandInputStatus = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case InputWiegandPropertyTag.VerifyFacilityCode:
                                obj.VerifyFacilityCode = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case InputWiegandPropertyTag.ProxCardMode:
                                // The first payload byte is cast to ProxCardMode without checking
                                // that it is a defined member.
                                obj.ProxCardMode = (ProxCardMode)payLoad[0];
                                break;
                        }
                    }
                }
            }

            return obj;
        }




    }
}
