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
        /// Handles at most one queued event per call; a backlog drains one event per invocation.
        /// </summary>
        private void ProcessPendingTransactions(object state)
        {
            logger.LogMessage(IR_LogLevel.Debug, "Reporting Home : For All events.");
            // Holding staticLock across dequeue and reporting keeps events from being reported out
            // of order or concurrently.
            lock (staticLock)
            {
                if (biometricMessages.IsEmpty)
                {
                    return;
                }

                // The item leaves the queue before any processing, so an event that fails later in
                // this call is dropped rather than retried.
                var dequeued = biometricMessages.TryDequeue(out var ixm);
                if (logger == null)
                {
                    new LoggingOracle("InvixiumBiometricPlugin").LogMessage(IR_LogLevel.Debug, $"{nameof(InvixiumIntegrationParent)}.{nameof(ProcessPendingTransactions)} Contact Home leaving;{nameof(logger)} is null. Dequeued:{dequeued}");
                    return;
                }
                try
                {
                    logger.LogMessage(IR_LogLevel.Warning, $"{nameof(InvixiumIntegrationParent)}.{nameof(ProcessPendingTransactions)} Received {ixm}");

                    // Throws InvalidCastException when the queued item carries anything other than
                    // a transaction log; the catch below logs it and the item is not processed.
                    var transLog = (IXMTransLogData)ixm.Data;
                    // ToUniversalTime treats a DeviceTime of Unspecified kind as local time, so
                    // the device clock is assumed to share this host's time zone before the value
                    // is expressed as a local offset.
                    DateTimeOffset localTime = new DateTimeOffset(
                        transLog.DeviceTime
                            .ToUniversalTime()).ToLocalTime();
                    logger.LogMessage(IR_LogLevel.Warning, $"{nameof(InvixiumIntegrationParent)}.{nameof(ProcessPendingTransactions)} Received heartbeat {ixm} DeviceTime:{localTime}");
                    // Several cache entries may share an interface id; the last match in the
                    // cache's enumeration order is used.
                    var byInterfaceId = deviceCache.Values.Where(x =>
                            x.interfaceInfo.InterfaceId == ixm.InterfaceId)
                        .LastOrDefault();
                    // A null interfaceInfo on the looked-up entry is the signal that the event
                    // came from a reader not registered in the cache.
                    if (byInterfaceId.interfaceInfo != null)
                    {
                        TransactionLogEvent txEvent = transLog.EventType;

                        // The two denial branches append EventId and Reason decoded from EventID;
                        // the other branches report only the event and its user fields.
                        if (txEvent == TransactionLogEvent.Door_Access_Access_Denied)
                        {
                            var keyvalue = transLog.EventID.ToString().EventIdWithReason();
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), $"{txEvent} TransactionId:{transLog.TransactionId} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.AuthenticationMode} DeviceTime:{transLog.DeviceTime} EventId:{keyvalue.Item1} Reason:{keyvalue.Item2}", Transitions.AccessDenied, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.Door_Entered)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), $"{txEvent} TransactionId:{transLog.TransactionId} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.AuthenticationMode} DeviceTime:{transLog.DeviceTime}", Transitions.AccessGranted, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.Door_Access_Granted_Trigger_Unlock)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), $"{txEvent} TransactionId:{transLog.TransactionId} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.AuthenticationMode} DeviceTime:{transLog.DeviceTime}", Transitions.AccessGranted, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.Door_Access_Denied_Has_No_Access_Rights)
                        {
                            var keyvalue = transLog.EventID.ToString().EventIdWithReason();
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), $"{txEvent} TransactionId:{transLog.TransactionId} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.AuthenticationMode} DeviceTime:{transLog.DeviceTime} EventId:{keyvalue.Item1} Reason:{keyvalue.Item2}", Transitions.AccessDenied, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.System_IN1_Input_Triggered || txEvent == TransactionLogEvent.System_IN2_Input_Triggered)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), $"{txEvent} TransactionId:{transLog.TransactionId} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.AuthenticationMode} DeviceTime:{transLog.DeviceTime}", Transitions.InputActivated, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.Door_Forced_Open || txEvent == TransactionLogEvent.Door_Held_Open || txEvent == TransactionLogEvent.Door_Tampered || txEvent == TransactionLogEvent.System_Tamper_Alarm)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), $"{txEvent} TransactionId:{transLog.TransactionId} UserId:{transLog.UserId} UserName:{transLog.UserName} AuthenticationMode:{transLog.AuthenticationMode} DeviceTime:{transLog.DeviceTime}", Transitions.DoorForced, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.Door_Time_Schedule_FirstCard_Has_Rights || txEvent == TransactionLogEvent.Door_Output_Group_Change || txEvent == TransactionLogEvent.Door_Output_Pulsed || txEvent == TransactionLogEvent.Door_Output_Pulsed_Extend)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), $"{txEvent} DeviceTime:{transLog.DeviceTime}", Transitions.DoorUnlocked, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.System_Card_Enroll)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), txEvent.ToString(), Transitions.CardEnrolled, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.System_Switch_To_Biometric_Scanning)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), txEvent.ToString(), Transitions.BiometricScanningSelected, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.System_Switch_To_Card_Scanning)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), txEvent.ToString(), Transitions.CardScanningSelected, localTime);
                        }
                        else if (txEvent == TransactionLogEvent.System_Armed)
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), txEvent.ToString(), Transitions.AreaArmed, localTime);
                        }
                        else
                        {
                            SetValueForProperty(logger, byInterfaceId.interfaceInfo, byInterfaceId.interfaceInfo.InterfaceCommonId, transLog.ControllerId.ToString(), txEvent.ToString(), Transitions.GenericEvent, localTime); //Generic Event for Device
                        }

                        // An EventID of zero has no reason to decode, so the reason line is logged
                        // only for non-zero ids.
                        if (transLog.EventID != 0)
                        {
                            var eventReason = transLog.EventID.ToString().EventIdWithReason();

                            logger.LogMessage(IR_LogLevel.Info,
                                $"Id:{eventReason.Item1} Reason:{eventReason.Item2}");
                        }
                    }
                    else
                    {
                        logger.LogMessage(IR_LogLevel.Debug, $"Device not registered with Integriti : {(ixm?.Data as IXMTransLogData)?.ToString()}");
                        // Lists the cached interface ids so the unknown reader's id can be
                        // compared against them in the log.
                        logger.LogMessage(IR_LogLevel.Debug, $"No biometric devices found by that id. InterfaceIds:{string.Join(",", deviceCache?.Keys)}");
                    }
                }
                catch (Exception ex)
                {
                    logger.LogMessage(IR_LogLevel.Error, $"{nameof(InvixiumIntegrationParent)}.{nameof(ProcessPendingTransactions)} Error occurred within {nameof(ProcessPendingTransactions)}. {ex}");
                }
            }
            logger.LogMessage(IR_LogLevel.Debug, "End of Report Home.");
        }
    }
    /*================================================================================*/
}
