/*
 * Takes one queued biometric transaction message per call and reports it for the device it came
 * from. All work happens under a lock. The message is matched to a cached device and its
 * transaction-log event is mapped to an Integriti transition. The transition, a descriptive text
 * and the device time converted to local time are passed to SetValueForProperty. The method takes
 * an unused object state argument, which is the shape of a timer callback, and it catches and logs
 * failures rather than throwing them to the caller.
 */
using System;
using System.Linq;
using IR.Integration.Util;
using IR.Integriti.Integration.Interface;
using IR_LogLevel = IR.Logging.LogLevel;
using JalviTix.Business.SDK.Data;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;

namespace InvixiumBiometricPlugin
{
    /*================================================================================*/

    public partial class InvixiumIntegrationParent : IDisposable
    {
        /// <summary>
        /// Each call handles at most one message, so a backlog of N messages needs N calls to
        /// drain. The state argument is ignored.
        /// </summary>
        private void ProcessPendingTransactions(object state)
        {
            logger.LogMessage(IR_LogLevel.Debug, "Reporting Home : For All events.");
            // The lock is held for the whole dequeue-and-report step, so only one caller at a time
            // takes a message and reports it, and reports go out in queue order.
            lock (staticLock)
            {
                // On an empty queue the method returns at once, so the closing "End of Report
                // Home." debug line is not written.
                if (biometricMessages.IsEmpty)
                {
                    return;
                }

                // The message is removed before the logger check below, so a message taken while
                // the logger is null is dropped after one line is logged through a newly created
                // LoggingOracle.
                var dequeued = biometricMessages.TryDequeue(out var ixm);
                if (logger == null)
                {
                    new LoggingOracle("InvixiumBiometricPlugin").LogMessage(IR_LogLevel.Debug, $"{nameof(InvixiumIntegrationParent)}.{nameof(ProcessPendingTransactions)} Contact Home leaving;{nameof(logger)} is null. Dequeued:{dequeued}");
                    return;
                }
                try
                {
                    // Received messages are logged at Warning level, so they appear even when
                    // debug logging is off.
                    logger.LogMessage(IR_LogLevel.Warning, $"{nameof(InvixiumIntegrationParent)}.{nameof(ProcessPendingTransactions)} Received {ixm}");

                    var transLog = ixm.TransLogData;
                    // The device timestamp is made UTC and then shifted to the host's local
                    // offset. For example, 10:00 UTC on a host at UTC+10 becomes 20:00 +10:00, and
                    // that value is what every transition below receives.
                    DateTimeOffset localTime = new DateTimeOffset(
                        transLog.DateValue()
                            .ToUniversalTime()).ToLocalTime();
                    logger.LogMessage(IR_LogLevel.Warning, $"{nameof(InvixiumIntegrationParent)}.{nameof(ProcessPendingTransactions)} Received heartbeat {ixm} DeviceTime:{localTime}");
                    // Every cached device is tested with MatchesIxm and the last match is kept, so
                    // if two entries match, the one enumerated later wins.
                    var byInterfaceId = deviceCache.Values.Where(x =>
                            MatchesIxm(ixm, x))
                        .LastOrDefault();
                    if (byInterfaceId.device != null)
                    {
                        // Each branch below maps one event, or a group of events, to a single
                        // transition. Only the failure branches add the decoded error reason to
                        // the text, and the door-unlock and later branches carry less detail.
                        TransactionLogEvent txEvent = transLog.EventValue();

                        if (txEvent == TransactionLogEvent.VerifyFail)
                        {
                            // EventIdWithReason turns the error code's text into a pair. Item1 is
                            // written as EventId and Item2 as Reason in the AccessDenied
                            // description.
                            var keyvalue = transLog.ErrorCode.ToString().EventIdWithReason();
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), $"{txEvent} TransactionId:{transLog.Id} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.DeviceMode} DeviceTime:{transLog.DateValue()} EventId:{keyvalue.Item1} Reason:{keyvalue.Item2}", Transitions.AccessDenied, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.VerifySuccess)
                        {
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), $"{txEvent} TransactionId:{transLog.Id} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.DeviceMode} DeviceTime:{transLog.DateValue()}", Transitions.AccessGranted, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.IdentifySuccess)
                        {
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), $"{txEvent} TransactionId:{transLog.Id} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.DeviceMode} DeviceTime:{transLog.DateValue()}", Transitions.AccessGranted, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.IdentifyFail)
                        {
                            var keyvalue = transLog.ErrorCode.ToString().EventIdWithReason();
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), $"{txEvent} TransactionId:{transLog.Id} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.DeviceMode} DeviceTime:{transLog.DateValue()} EventId:{keyvalue.Item1} Reason:{keyvalue.Item2}", Transitions.AccessDenied, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.SPIOInput0 || txEvent == TransactionLogEvent.SPIOInput1)
                        {
                            // Both SPIO inputs report as InputActivated, so the text's event name
                            // is the only way to tell input 0 from input 1.
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), $"{txEvent} TransactionId:{transLog.Id} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.DeviceMode} DeviceTime:{transLog.DateValue()}", Transitions.InputActivated, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.DoorForceOpen || txEvent == TransactionLogEvent.DoorOpenTimeStart || txEvent == TransactionLogEvent.AlarmDetectedAntishock || txEvent == TransactionLogEvent.AlarmDetectedFire)
                        {
                            // Forced door, held-open start, anti-shock alarm and fire alarm all
                            // report as DoorForced.
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), $"{txEvent} TransactionId:{transLog.Id} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.DeviceMode} DeviceTime:{transLog.DateValue()}", Transitions.DoorForced, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.DoorStartDOS || txEvent == TransactionLogEvent.DoorOpen || txEvent == TransactionLogEvent.DoorExit || txEvent == TransactionLogEvent.DoorOpenLog)
                        {
                            // Door-unlock events report only the event name and device time, with
                            // no transaction or user fields.
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), $"{txEvent} DeviceTime:{transLog.DateValue()}", Transitions.DoorUnlocked, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.SmartCardStore)
                        {
                            // From here on, the text passed is just the event name. Each event has
                            // its own transition, as fixed by these branches.
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), txEvent.ToString(), Transitions.CardEnrolled, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.AntishockDisable)
                        {
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), txEvent.ToString(), Transitions.BiometricScanningSelected, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.FireAlarmDisable)
                        {
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), txEvent.ToString(), Transitions.CardScanningSelected, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.AntishockEnable)
                        {
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), txEvent.ToString(), Transitions.AreaArmed, localTime);
                        }
                        else
                        {
                            // Any event not listed above still reaches the device as GenericEvent,
                            // so no matched message goes unreported.
                            SetValueForProperty(logger, byInterfaceId.device, byInterfaceId.device.ID, transLog.DeviceSerialNumber.ToString(), txEvent.ToString(), Transitions.GenericEvent, localTime); //Generic Event for Device
                        }

                        // This check runs after every branch, success events included, so a
                        // nonzero code is logged at Info even when access was granted.
                        if (transLog.ErrorCode != 0)
                        {
                            var eventReason = transLog.ErrorCode.ToString().EventIdWithReason();

                            logger.LogMessage(IR_LogLevel.Info,
                                $"Id:{eventReason.Item1} Reason:{eventReason.Item2}");
                        }
                    }
                    else
                    {
                        // With no matching device, the message is only logged, together with the
                        // cache keys, and is not put back on the queue.
                        logger.LogMessage(IR_LogLevel.Debug, $"Device not registered with Integriti : {(ixm?.TransLogData)?.ToString()}");
                        logger.LogMessage(IR_LogLevel.Debug, $"No biometric devices found by that id. InterfaceIds:{string.Join(",", deviceCache?.Keys)}");
                    }
                }
                catch (Exception ex)
                {
                    // Catching inside the lock means the lock is released on failure and the
                    // caller keeps running. The failed message is not retried.
                    logger.LogMessage(IR_LogLevel.Error, $"{nameof(InvixiumIntegrationParent)}.{nameof(ProcessPendingTransactions)} Error occurred within {nameof(ProcessPendingTransactions)}. {ex}");
                }
            }
            // This line is reached only when a message was dequeued and the logger was present.
            logger.LogMessage(IR_LogLevel.Debug, "End of Report Home.");
        }
    }
    /*================================================================================*/
}
