/*
 * Rate-limits a repeated log action and reports a device as Online when it has sent a message
 * recently. Both checks use a 60-second window. CanProceed reads and writes the shared
 * lastRefreshTicks through Interlocked, so concurrent callers see whole 64-bit values.
 * ReportStaleDevices reads the shared deviceCache and changes status only when it finds a recent
 * entry for the device.
 */
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.Integration.IntegritiInterface;
using IR.Integriti.Integration.Interface;
using IR.Logging;
using IR.Util;
using JalviTix.Business.SDK;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        private bool CanProceed()
        {
            // Interlocked.Read keeps the 64-bit read atomic even in a 32-bit process.
            long previousValue = Interlocked.Read(ref lastRefreshTicks);
            if (previousValue == 0)
            {
                // Not previously logged, log it now.
                return true;
            }
            try
            {
                // A tick count outside the DateTime range throws ArgumentOutOfRangeException,
                // which is handled below.
                DateTime previousTimestamp = new DateTime(previousValue);
                TimeSpan timeElapsed = DateTime.Now.Subtract(previousTimestamp);
                if (timeElapsed.TotalSeconds < 0)
                {
                    // System time changed so log
                    logger?.Write(LogLevel.Warning, $"{nameof(InvixiumIntegrationParent)}.{nameof(CanProceed)}: System time appears to have changed! Invalid time difference: {Math.Abs(timeElapsed.TotalSeconds)}.Resetting time.");
                    // The clock went backwards, for example from a stored 10:05 to a current
                    // 10:00, giving -300 s. Restamping with the current time lets later calls
                    // measure from the new clock.
                    Interlocked.Exchange(ref lastRefreshTicks, DateTime.Now.Ticks);
                    return true;
                }
                else if (timeElapsed.TotalSeconds < 60)
                {
                    // Recent enough in the past so skip logging.
                    logger?.Write(LogLevel.Debug, $"{nameof(InvixiumIntegrationParent)}.{nameof(CanProceed)}: Not necessary to log LATEST ESTABLISHED TIME because it was already done {timeElapsed.TotalSeconds} seconds ago (threshold is {60}).");
                    // For example, 45 s elapsed returns false, while 60 s or more falls through
                    // and returns true.
                    return false;
                }
                // Enough time has passed that we should log.
                return true;
            }
            catch (ArgumentOutOfRangeException rangeex)
            {
                // This indicates the millisTime was something too huge for DateTime. This should technically never happen but handling the error is safer
                logger?.Write(LogLevel.Warning, $"{nameof(InvixiumIntegrationParent)}.{nameof(CanProceed)}: The value {previousValue} could not be converted to a non-zero system DateTime value! Error: {rangeex.Message}");
                // Zero sends the next call through the first-time branch, so it proceeds at once.
                Interlocked.Exchange(ref lastRefreshTicks, 0);
                return true;
            }
            catch (Exception otherex)
            {
                logger?.Write(LogLevel.Warning, $"{nameof(InvixiumIntegrationParent)}.{nameof(CanProceed)}: Exception occured when trying to lookup device associated with port {otherex}.");
                // Any other failure still lets the caller proceed.
                return true;
            }
        }

        private bool ReportStaleDevices(DeviceInfo deviceInfo)
        {
            try
            {
                // The query is lazy, so every Count, Any and LastOrDefault below re-reads the
                // cache and the clock. An entry stamped 59 s ago counts as active, and so does any
                // entry with a future timestamp.
                var activeUnits = deviceCache.Values.Where(x => DateTime.Now.Subtract(x.timestamp).TotalSeconds <= 60);
                logger?.Write(LogLevel.Debug, $"{nameof(InvixiumIntegrationParent)}.{nameof(ReportStaleDevices)}: Active units: {activeUnits?.Count()} Available units: {string.Join(", ", activeUnits?.Select(unit => $"{unit.device}"))}");
                if (activeUnits != null)
                {
                    // A match on the device Id is enough; the Count check adds nothing once Any
                    // succeeds.
                    if (activeUnits.Count() > 0 && activeUnits.Any(x => x.device.Id == deviceInfo.Id))
                    {
                        logger?.Write(LogLevel.Debug, $"{nameof(InvixiumIntegrationParent)}.{nameof(ReportStaleDevices)}: Unit is active due to recent messaging. LastMessage={activeUnits.LastOrDefault(x => x.device.Id == deviceInfo.Id).timestamp}");
                        IntegrationUtilities.SetStatus(logger, deviceInfo.Id, DeviceState.Online, "Unit was already active");
                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                logger?.Write(LogLevel.Warning, $"{nameof(InvixiumIntegrationParent)}.{nameof(ReportStaleDevices)}: ERROR checking unit status: {ex}");
            }
            // Reached when no recent entry matches or when an exception occurred, and the status
            // is left unchanged.
            return false;
        }

    }
}
