/*
 * Holds a device's cellular SIM, data and APN settings and converts them to and from
 * tag-length-value byte buffers through TLVSerializer. DeserializeGSMSettings walks a buffer
 * record by record and fills whichever property each GSMSettingsPropertyTag names, turning the two
 * status records back into flags. The three serializers write records only for those two flags:
 * the single-field methods each emit one record, and SerializeGSMSettings finds the status
 * properties by reflection and emits both. Each call builds its own stream and result, so no state
 * is shared between calls.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Reflection;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    public class GSMSettings : IGSMSettings
    {
        public bool GSMCellularSimStatus { get; set;}
        public bool GSMCellularDataStatus { get; set;}
        public string GSMCellularAPN { get; set; }
        public string GSMCellularAPNName { get; set; }
        public string GSMCellularAPNMCC { get; set; }
        public string GSMCellularAPNMNC { get; set; }
        public string GSMCellularAPNUser { get; set; }
        public string GSMCellularAPNServer { get; set; }
        public string GSMCellularAPNPassword { get; set; }
        public string GSMCellularAPNProxy { get; set; }
        public string GSMCellularAPNPort { get; set; }
        public string GSMCellularAPNMMSProxy { get; set; }
        public string GSMCellularAPNMMSProxyPort { get; set; }
        public string GSMCellularAPNPortMMSC { get; set; }
        public string GSMCellularAPNType { get; set; }



        /// <summary>
        /// Reads tag, length and payload records until the stream position reaches the end. An
        /// empty buffer therefore returns a GSMSettings whose flags are false and whose strings are
        /// null. Fields with no record keep those defaults, and a tag that appears twice keeps the
        /// value from its last payload.
        /// </summary>
        internal static IGSMSettings DeserializeGSMSettings(byte[] buffer)
        {
            IGSMSettings gsmSettings = new GSMSettings();
            using(System.IO.MemoryStream ms = new System.IO.MemoryStream(buffer))
                using(System.IO.BinaryReader br=new System.IO.BinaryReader(ms))
                {
                    while (br.BaseStream.Length != br.BaseStream.Position)
                    {
                        //Read the tag
                        byte tag = TLVSerializer.ReadTag(br);
                        //Read the length
                        int length = TLVSerializer.ReadPayLoadLength(br);

                        //Read the payload
                        byte[] data = TLVSerializer.ReadPayLoad(br, length);
                        // The payload is read before this switch, so a tag with no matching case
                        // is consumed and ignored, and the records after it are still read from
                        // the right place.
                        switch((GSMSettingsPropertyTag)tag)
                        {
                            case GSMSettingsPropertyTag.GSMCellularDataStatus:
                                // BitConverter.ToBoolean looks only at the first payload byte and
                                // treats any nonzero value as true, so payloads of 0x01 and 0x05
                                // both give true; an empty payload makes it throw.
                                // Convert.ToBoolean returns the same bool unchanged.
                                gsmSettings.GSMCellularDataStatus =Convert.ToBoolean(BitConverter.ToBoolean(data, 0));
                                break;
                            case GSMSettingsPropertyTag.GSMCellularSimStatus:
                                gsmSettings.GSMCellularSimStatus = Convert.ToBoolean(BitConverter.ToBoolean(data, 0));
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPN:
                                // The payload bytes are decoded as UTF-8 text. Every APN
                                // field below is read the same way.
                                gsmSettings.GSMCellularAPN = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNName:
                                gsmSettings.GSMCellularAPNName= System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNMCC:
                                gsmSettings.GSMCellularAPNMCC = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNMNC:
                                gsmSettings.GSMCellularAPNMNC = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNUser:
                                gsmSettings.GSMCellularAPNUser = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNServer:
                                gsmSettings.GSMCellularAPNServer = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNPassword:
                                gsmSettings.GSMCellularAPNPassword = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNProxy:
                                gsmSettings.GSMCellularAPNProxy = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNPort:
                                gsmSettings.GSMCellularAPNPort = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNMMSProxy:
                                gsmSettings.GSMCellularAPNMMSProxy = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNMMSProxyPort:
                                gsmSettings.GSMCellularAPNMMSProxyPort = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNPortMMSC:
                                gsmSettings.GSMCellularAPNPortMMSC = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                            case GSMSettingsPropertyTag.GSMCellularAPNType:
                                gsmSettings.GSMCellularAPNType = System.Text.Encoding.UTF8.GetString(data, 0, data.Length);
                                break;
                        }                        
                    }
                    
                }
            return gsmSettings;
        }

        /// <summary>
        /// Produces a buffer holding one record for the SIM status alone, with the flag written as
        /// a single byte: 1 for true and 0 for false.
        /// </summary>
        internal static byte[] SerializeGSMCellularSimStatus(bool gsmCellularSimStatus)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw=new System.IO.BinaryWriter(ms))
                {
                    byte simStatus = (byte)(gsmCellularSimStatus == true ? 1 : 0);
                    TLVSerializer.WriteTLV(bw, (byte)GSMSettingsPropertyTag.GSMCellularSimStatus, simStatus);
                }
                // The writer's using block ends first, so the writer is disposed and everything it
                // wrote has reached the stream; MemoryStream.ToArray still returns the contents
                // after the writer has closed the stream.
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Has the same shape as the SIM serializer but tags the byte with GSMCellularDataStatus;
        /// DeserializeGSMSettings turns it back into the flag from that first byte.
        /// </summary>
        internal static byte[] SerializeGSMCellularDataStatus(bool gsmCellularDataStatus)
        {
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))
                {
                    byte dataStatus = (byte)(gsmCellularDataStatus == true ? 1 : 0);
                    TLVSerializer.WriteTLV(bw, (byte)GSMSettingsPropertyTag.GSMCellularDataStatus, dataStatus);
                }
                return ms.ToArray();
            }
        }


        /// <summary>
        /// Looks at each public property of the object's runtime type and keeps only those whose
        /// names exactly match a GSMSettingsPropertyTag member. Only the two status flags have a
        /// case in the switch, so the APN strings produce no records, and for a GSMSettings the
        /// output is those two records.
        /// </summary>
        internal static byte[] SerializeGSMSettings(IGSMSettings obj)
        {
            PropertyInfo[] properties = obj.GetType().GetProperties();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                using (System.IO.BinaryWriter bw = new System.IO.BinaryWriter(ms))                
                {
                    foreach(PropertyInfo property in properties)
                    {
                        // The string overload of Enum.IsDefined compares the property name with
                        // the enum member names case-sensitively, so renaming only one side drops
                        // that field from the output.
                        if (Enum.IsDefined(typeof(GSMSettingsPropertyTag), property.Name))
                        {
                            var tag=(GSMSettingsPropertyTag)Enum.Parse(typeof(GSMSettingsPropertyTag), property.Name);
                            // Records come out in the order reflection returns the properties,
                            // which .NET does not guarantee; DeserializeGSMSettings matches
                            // records by tag, so it does not depend on that order.
                            switch(tag)
                            {
                                case GSMSettingsPropertyTag.GSMCellularDataStatus:
                                    // Each flag is written as one byte, 1 or 0, with the enum
                                    // value cast to byte as its tag, the same record the
                                    // single-field serializers produce.
                                    byte dataStatus = (byte)((obj.GSMCellularDataStatus == true) ? 1 : 0);
                                    TLVSerializer.WriteTLV(bw, (byte)tag, dataStatus);
                                    break;
                                case GSMSettingsPropertyTag.GSMCellularSimStatus:
                                    byte simStatus= (byte)((obj.GSMCellularSimStatus == true) ? 1 : 0);
                                    TLVSerializer.WriteTLV(bw, (byte)tag, simStatus);
                                    break;                 
                                    
                            }
                        }
                    }
                }
                return ms.ToArray();
            }
        }
    }
}
