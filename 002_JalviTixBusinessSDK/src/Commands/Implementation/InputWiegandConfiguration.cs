/*
 * Holds the Wiegand input switches and a list of input definitions, and converts them to and from
 * a tag-length-value buffer. Serialize writes the three scalar settings first, then one
 * InputWiegands record per entry, with each payload built by InputWiegand.Serialize. Deserialize
 * accepts records in any order and passes each InputWiegands payload back to
 * InputWiegand.Deserialize.
 */
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using JalviTix.Business.SDK.Commands.PropertyTag;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class InputWiegandConfiguration : IInputWiegandConfiguration
    {
        public int IsWiegandEnabled { get; set; }

        public bool WiegandPassthruStatus { get; set; }

        public bool CardPassthruStatus { get; set; }

        public ICollection<IInputWiegand> InputWiegands { get; set; }
         

        public static byte[] Serialize(IInputWiegandConfiguration obj)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV(bw, (byte)InputWiegandConfogurationPropertyTag.IsWiegandEnabled, obj.IsWiegandEnabled);
                    TLVSerializer.WriteTLV(bw, (byte)InputWiegandConfogurationPropertyTag.WiegandPassthruStatus, obj.WiegandPassthruStatus);
                    TLVSerializer.WriteTLV(bw, (byte)InputWiegandConfogurationPropertyTag.CardPassthruStatus, obj.CardPassthruStatus);
                    // A null list and an empty list both write no InputWiegands records, so a
                    // reader cannot tell them apart and gets an empty list either way.
                    if (obj.InputWiegands != null && obj.InputWiegands.Count > 0)
                    {
                        foreach (IInputWiegand input in obj.InputWiegands)
                        {
                            byte[] buffer=InputWiegand.Serialize(input);
                            TLVSerializer.WriteTLV(bw, (byte)InputWiegandConfogurationPropertyTag.InputWiegands, buffer);

                        }
                    }
                }

                return ms.ToArray();
            }

        }

        public static IInputWiegandConfiguration Deserialize(byte[] buffer)
        {
            IInputWiegandConfiguration data = new InputWiegandConfiguration();
            // The list is created before reading, so it is non-null even when the buffer has no
            // InputWiegands records; each such record appends one entry in buffer order.
            data.InputWiegands = new List<IInputWiegand>();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                using (System.IO.BinaryReader br = new System.IO.BinaryReader(ms))
                    {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        //Read the tag
                        byte tag = TLVSerializer.ReadTag(br);
                        //Read the length
                        int length = TLVSerializer.ReadPayLoadLength(br);

                        //Read the payload
                        byte[] payLoad = TLVSerializer.ReadPayLoad(br, length);
                        switch ((InputWiegandConfogurationPropertyTag)tag)
                        {
                            // Only the first payload byte is used, so the value read back lies
                            // between 0 and 255 whatever width it was written with; tags with no
                            // case are read and ignored.
                            case InputWiegandConfogurationPropertyTag.IsWiegandEnabled: data.IsWiegandEnabled = payLoad[0];
                                break;
                            // Both pass-through flags use only the first payload byte, and any
                            // nonzero byte reads as true.
                            case InputWiegandConfogurationPropertyTag.WiegandPassthruStatus: data.WiegandPassthruStatus = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case InputWiegandConfogurationPropertyTag.CardPassthruStatus: data.CardPassthruStatus = BitConverter.ToBoolean(payLoad, 0);
                                break;
                            case InputWiegandConfogurationPropertyTag.InputWiegands: data.InputWiegands.Add(InputWiegand.Deserialize(payLoad));
                                break;
                        }
                    }
                    }
            return data;
                

        }
    }
}
