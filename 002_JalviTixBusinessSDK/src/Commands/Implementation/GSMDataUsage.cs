/*
 * Turns a TLV byte buffer from the device into a GSMDataUsage snapshot of modem, SIM, network and
 * data-counter values. DeserializeGSMDataUsage walks the buffer record by record through
 * TLVSerializer and casts each tag to GSMDataUsagePropertyTag. It assigns each payload to one
 * property, decoding text as UTF-8 and numbers and flags with BitConverter. Properties whose tag
 * never appears keep their defaults (null, 0 or false), and the values are stored without any
 * validation.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Plain data holder; within this class only DeserializeGSMDataUsage sets its properties, and
    /// it hands the result back through IGSMDataUsage.
    /// </summary>
    public class GSMDataUsage : IGSMDataUsage
    {
        public bool GSM_Supported { get; set; }
        public string DNS2 { get; set; }
        public string SIM_Compnay { get; set; }
        public string Nework_Type { get; set; }
        public string SIM_Country { get; set; }
        public string SIM_Status { get; set; }
        /// <summary>
        /// Decoded from the first four payload bytes in the machine's byte order, so on a
        /// little-endian host the bytes 1F 00 00 00 give 31.
        /// </summary>
        public int Signal { get; set; }
        public bool Is_Data_Connected { get; set; }
        public string IMEI_Number { get; set; }
        public string Phone_Number { get; set; }
        public string APN_Name { get; set; }
        public string APN_MCC { get; set; }
        public string APN_MNC { get; set; }
        public string Serial_Number { get; set; }
        public string IP_Add { get; set; }
        public string Gateway { get; set; }
        public string DNS1 { get; set; }
        public string Subnetmask { get; set; }

        /// <summary>
        /// The six usage counters are stored exactly as the text arrives; nothing here parses them
        /// as numbers, so any arithmetic needs a conversion first.
        /// </summary>
        public string Data_Usage_TX_Packets_Current_Month { get; set; }
        public string Data_Usage_RX_Packets_Current_Month { get; set; }
        public string Data_Usage_TX_Bytes_Current_Month { get; set; }
        public string Data_Usage_RX_Bytes_Current_Month { get; set; }
        public string Data_Usage_Total_Bytes_Current_Month { get; set; }
        public string Data_Usage_Total_Bytes_From_Begining { get; set; }

        /// <summary>
        /// Returns a new object even for an empty buffer; the loop body then never runs and every
        /// property keeps its default.
        /// </summary>
        internal static IGSMDataUsage DeserializeGSMDataUsage(byte[] buffer)
        {
            GSMDataUsage GSMDataUsageData = new GSMDataUsage();

            using (MemoryStream mem = new MemoryStream(buffer))
            {
                using (BinaryReader reader = new BinaryReader(mem))
                {
                    // Stops only when the position lands exactly on the length, so each record
                    // must be consumed as its header plus exactly the payload length it declares.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        // Tag, length and payload are read in this fixed order; reading them in
                        // any other order would misalign every later record.
                        byte tag = TLVSerializer.ReadTag(reader);
                        int lenght = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] data = TLVSerializer.ReadPayLoad(reader, lenght);
                        // A tag that matches no case is skipped because its payload has already
                        // been consumed; a tag seen twice overwrites the earlier value.
                        switch ((GSMDataUsagePropertyTag)tag)
                        {
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_APN_NAME:
                                GSMDataUsageData.APN_Name = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_APN_MCC:
                                GSMDataUsageData.APN_MCC = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_APN_MNC:
                                GSMDataUsageData.APN_MNC = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_IP:
                                GSMDataUsageData.IP_Add = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_GW:
                                GSMDataUsageData.Gateway = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_DNS1:
                                GSMDataUsageData.DNS1 = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_DNS2:
                                GSMDataUsageData.DNS2 = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_IMEI_NUMBER:
                                GSMDataUsageData.IMEI_Number = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_SIM_SERIAL_NUMBER:
                                GSMDataUsageData.Serial_Number = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_PHONE_NUMBER:
                                GSMDataUsageData.Phone_Number = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_SIGNAL:
                                // BitConverter.ToInt32 needs at least four bytes from index 0 and
                                // throws ArgumentException on a shorter payload, which ends the
                                // whole deserialization.
                                GSMDataUsageData.Signal = BitConverter.ToInt32(data, 0);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_DATA_CONNECTED:
                                // ToBoolean looks only at byte 0: 00 gives false, and any other
                                // value such as 01 gives true; an empty payload throws.
                                GSMDataUsageData.Is_Data_Connected = BitConverter.ToBoolean(data, 0);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_SUPPORTED:
                                GSMDataUsageData.GSM_Supported = BitConverter.ToBoolean(data, 0);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_COMPANY_NAME:
                                GSMDataUsageData.SIM_Compnay = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_NETWORK_TYPE:
                                GSMDataUsageData.Nework_Type = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_COUNTRY:
                                GSMDataUsageData.SIM_Country = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_SIM_STATE:
                                GSMDataUsageData.SIM_Status = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_SUBNET_MASK:
                                GSMDataUsageData.Subnetmask = Encoding.UTF8.GetString(data);
                                break;
                            // GSM Data Usage
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_RX_PACKET:
                                // The packet and byte counts arrive as UTF-8 text, so the payload
                                // bytes 31 32 30 become the string "120".
                                GSMDataUsageData.Data_Usage_RX_Packets_Current_Month = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_TX_PACKET:
                                GSMDataUsageData.Data_Usage_TX_Packets_Current_Month = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_RX_BYTES_MB:
                                GSMDataUsageData.Data_Usage_RX_Bytes_Current_Month = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_TX_BYTES_MB:
                                GSMDataUsageData.Data_Usage_TX_Bytes_Current_Month = Encoding.UTF8.GetString(data);
                                break;
                            // The monthly total and the since-start total come under separate tags
                            // and are stored separately; neither is derived from the RX and TX
                            // values.
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_TOTAL_BYTES_MB:
                                GSMDataUsageData.Data_Usage_Total_Bytes_Current_Month = Encoding.UTF8.GetString(data);
                                break;
                            case GSMDataUsagePropertyTag.IXM_TAG_GSM_CELLULAR_GSM_TOTAL_BYTES_MB_FROM_START:
                                GSMDataUsageData.Data_Usage_Total_Bytes_From_Begining = Encoding.UTF8.GetString(data);
                                break;
                        }
                    }
                }
                return GSMDataUsageData;
            }
        }
    }
}
