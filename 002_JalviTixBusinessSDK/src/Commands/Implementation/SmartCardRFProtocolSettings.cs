/*
 * Holds the active smart-card RF protocol and converts it to and from tag-length-value bytes
 * through TLVSerializer. Serialization writes a single entry under
 * ActiveRFProtocolPropertyTag.ActiveRFProtocol with the enum cast to int. Deserialization reads
 * entries while bytes remain and acts only on that tag, ignoring all others.
 */
using System;
using System.Linq;
using System.IO;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.Data;
namespace JalviTix.Business.SDK.Commands.Implementation
{
    internal class SmartCardRFProtocolSettings : ISmartCardRFProtocolSettings
    {
        public SmartcardRFProtocol  ActiveRFProtocol { get; set; }




        internal static byte[] SerializeSmartCardRFProtocol(ISmartCardRFProtocolSettings obj)
        {
           var properties= obj.GetType().GetProperties();
           
            using (var ms = new System.IO.MemoryStream())
            {
                using (var bw = new System.IO.BinaryWriter(ms))
                {
                   
                            TLVSerializer.WriteTLV(bw, (byte)ActiveRFProtocolPropertyTag.ActiveRFProtocol, (int)obj.ActiveRFProtocol);
                            
                        
                    
                   
                }
                return ms.ToArray();
            }
        }

        internal static ISmartCardRFProtocolSettings DeserializeSmartCardRFProtocol( byte[] buffer)
        {
            // If the tag never appears, ActiveRFProtocol keeps the enum's zero value.
            ISmartCardRFProtocolSettings settings = new SmartCardRFProtocolSettings();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    while (br.BaseStream.Length > br.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(br);
                        var payloadLength = TLVSerializer.ReadPayLoadLength(br);
                        var payload = TLVSerializer.ReadPayLoad(br, payloadLength);

                        if (tag == (byte)ActiveRFProtocolPropertyTag.ActiveRFProtocol)
                        {

                            // Turns the first payload byte into its decimal text and parses that;
                            // for example, byte 2 becomes "2" and then enum value 2. Enum.Parse
                            // accepts numeric text even when no member has that value, and a later
                            // duplicate tag overwrites an earlier one.
                            settings.ActiveRFProtocol = ((SmartcardRFProtocol)Enum.Parse(typeof(SmartcardRFProtocol),(payload[0].ToString())));


                        }


                    }


                }
            
            }
            return settings;
        }
    }
}
