/*
 * Writes debug log entries for this device that describe two lists of Wiegand format records, one
 * entry per record, between two summary lines giving both list counts and the caller's reason.
 * Each record's entry is built in one reused StringBuilder. It holds the record's mask values,
 * identifiers, bit count, facility codes, both parity collections and the skeleton. Records with
 * an empty IdBitsMask are skipped. The logger and deviceName members come from the rest of the
 * partial class.
 */
using IR.Integration.Util;
using IR.Logging;
using InvixiumBiometricPlugin;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using System;
using System.Collections.Generic;
using System.Text;

namespace Invixium.Integration
{
    internal partial class BiometricDeviceConfigurator : IDeviceDataSynchronizer
    {
        /// <summary>
        /// Either list may be null, and each is logged only when present; Reason is added to every
        /// line so that entries from different callers can be told apart.
        /// </summary>
        private void LogWiegandValues(List<WiegandValues> CESValues, List<WiegandValuesUIStore> WiegandValues, string Reason = "")
        {
            // The null-conditional Count prints a null list as an empty count rather than
            // throwing, so this header can stay outside the try block.
            logger.Write(LogLevel.DEBUG, string.Format("{0} - Number of WiegandValues: {1} - Number of WiegandValuesUIStore: {2} - {3}", deviceName, CESValues?.Count, WiegandValues?.Count, Reason));
            try
            {
                // One builder serves every record and is cleared at the start of each, so no text
                // carries over from one record's entry to the next.
                System.Text.StringBuilder logBuilder = new System.Text.StringBuilder();

                if (CESValues != null)
                {
                    foreach (var value in CESValues)
                    {
                        // A record needs at least one IdBitsMask element so that index 0 can be
                        // read below; an empty array is skipped without logging.
                        if (value.IdBitsMask.Length < 1) { continue; }
                        logBuilder.Clear();
                        logBuilder.AppendLine("A WiegandValue is:");
                        // Each parity collection and the skeleton is joined whole here, or printed
                        // as "null", and the parity collections are then written pair by pair
                        // below.
                        logBuilder.AppendLine("Keypad Address: " + value.IdBitsMask[0] + " Keypad Address 2: " + value.IdBitsMask[1] + " Unknown1: " + value.Id + " Unknown2: " + value.NoOfBits + " Unknown3: " + value.AlternetFacilityCode + " Unknown4: " + value.AlternetFCodeForCustom + " Port: " + (value.BitsForOddParityMaskCalc is null ? "null" : string.Join(",", value.BitsForOddParityMaskCalc)) + " Tag: " + (value.BitsForEvenParityMaskCalc is null ? "null" : string.Join(",", value.BitsForEvenParityMaskCalc)) + " SpecificData: " + (value.WiegandSkeleton is null ? "null" : string.Join(",", value.WiegandSkeleton)) + " Is Active Probe keypad? " + (value.BitsForEvenParityMaskCalc is null) + " Is Passive Probe keypad? " + (value.BitsForOddParityMaskCalc is null));
                        // Each pair in the odd parity collection gets its own tab-indented line
                        // under the record's summary.
                        if (value.BitsForOddParityMaskCalc != null)
                        {
                            foreach (var kvp in value.BitsForOddParityMaskCalc)
                            {
                                logBuilder.AppendLine(string.Format("\tKey = {0}; Value = [{1}]", value.IdBitsMask[0], kvp.Key, string.Join(",", kvp.Value)));
                            }
                        }
                        if (value.BitsForEvenParityMaskCalc != null)
                        {
                            foreach (var kvp in value.BitsForEvenParityMaskCalc)
                            {
                                logBuilder.AppendLine(string.Format("\tKey = {0}; Value = [{1}]", value.IdBitsMask[0], kvp.Key, string.Join(",", kvp.Value)));
                            }
                        }
                        logBuilder.AppendLine("-------------------------------------------------------------------------------");
                        // The builder is passed as a format argument, so its text is rendered
                        // through ToString into a single log entry for this record.
                        logger.Write(LogLevel.DEBUG, string.Format(" {0} - {1} - {2}", deviceName, Reason, logBuilder));
                        // Blocks the calling thread for ten seconds after each record of the first
                        // list only, so N logged records take at least 10·N seconds; for example,
                        // three records take thirty seconds.
                        System.Threading.Tasks.Task.Delay(TimeSpan.FromSeconds(10)).Wait();
                    }
                }

                // The second list gets the same per-record layout under its own heading, with no
                // pause between records.
                if (WiegandValues != null)
                {
                    foreach (var value in WiegandValues)
                    {
                        if (value.IdBitsMask.Length < 1) { continue; }
                        logBuilder.Clear();
                        logBuilder.AppendLine("A WiegandValuesUIStore is:");
                        logBuilder.AppendLine("Keypad Address: " + value.IdBitsMask[0] + " Keypad Address 2: " + value.IdBitsMask[1] + " Unknown1: " + value.Id + " Unknown2: " + value.NoOfBits + " Unknown3: " + value.AlternetFacilityCode + " Unknown4: " + value.AlternetFCodeForCustom + " Port: " + (value.BitsForOddParityMaskCalc is null ? "null" : string.Join(",", value.BitsForOddParityMaskCalc)) + " Tag: " + (value.BitsForEvenParityMaskCalc is null ? "null" : string.Join(",", value.BitsForEvenParityMaskCalc)) + " SpecificData: " + (value.WiegandSkeleton is null ? "null" : string.Join(",", value.WiegandSkeleton)) + " Is Active Probe keypad? " + (value.BitsForEvenParityMaskCalc is null) + " Is Passive Probe keypad? " + (value.BitsForOddParityMaskCalc is null));
                        if (value.BitsForOddParityMaskCalc != null)
                        {
                            foreach (var kvp in value.BitsForOddParityMaskCalc)
                            {
                                logBuilder.AppendLine(string.Format("\tKey = {0}; Value = [{1}]", value.IdBitsMask[0], kvp.Key, string.Join(",", kvp.Value)));

                            }
                        }
                        if (value.BitsForEvenParityMaskCalc != null)
                        {
                            foreach (var kvp in value.BitsForEvenParityMaskCalc)
                            {
                                logBuilder.AppendLine(string.Format("\tKey = {0}; Value = [{1}]", value.IdBitsMask[0], kvp.Key, string.Join(",", kvp.Value)));

                            }
                        }
                        logBuilder.AppendLine("-------------------------------------------------------------------------------");
                        logger.Write(LogLevel.DEBUG, string.Format(" {0} - {1} - {2}", deviceName, Reason, logBuilder));
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions from inside the loops are logged with the reason and not rethrown,
                // and any records after the failing one are not logged.
                logger.Write(LogLevel.WARN, string.Format(" {0} - {1} - {2}", deviceName, Reason, e));
            }
            // Repeats the opening counts as a closing marker, written whether or not the loops
            // finished.
            logger.Write(LogLevel.DEBUG, string.Format("{0} - Number of WiegandValues: {1} - Number of WiegandValuesUIStore: {2} - {3}", deviceName, CESValues?.Count, WiegandValues?.Count, Reason));
        }
    }
}
