/*
 * Holds a device's mobile-network state and its data-usage counters as a flat set of properties
 * with no behaviour. Only the support flag, the data-connected flag and the signal are typed.
 * Every other value, counts included, is held as a string, so callers must parse numbers
 * themselves.
 */
namespace JalviTix.Business.SDK.Commands
{
    public interface IGSMDataUsage
    {
        bool GSM_Supported { get; set;}

        string DNS2 { get; set; }

        string SIM_Compnay { get; set; }


        string Nework_Type { get; set; }

        string SIM_Country { get; set; }


        string SIM_Status { get; set; }

        int Signal { get; set; }

        bool Is_Data_Connected { get; set; }

        string IMEI_Number { get; set; }

        string Phone_Number { get; set; }

        string APN_Name { get; set; }

        string APN_MCC { get; set; }

        string APN_MNC { get; set; }

        string Serial_Number { get; set; }

        string IP_Add { get; set; }

        string Gateway { get; set; }

        string DNS1 { get; set; }

        string Subnetmask { get; set; }

        string Data_Usage_TX_Packets_Current_Month { get; set; }

        string Data_Usage_RX_Packets_Current_Month { get; set; }

        /// <summary>
        /// Byte and packet counters are strings, so they must be parsed before any sums or
        /// comparisons. The current-month total is its own property and is not derived from the TX
        /// and RX values.
        /// </summary>
        string Data_Usage_TX_Bytes_Current_Month { get; set; }

        string Data_Usage_RX_Bytes_Current_Month { get; set; }

        string Data_Usage_Total_Bytes_Current_Month { get; set; }

        string Data_Usage_Total_Bytes_From_Begining { get; set; }
    }
}
