/*
 * Sets up the HTTP listener that receives device heartbeat push notifications, routes each
 * notification to HandleHeartBeat, and starts a timer that calls ProcessHeartBeats periodically.
 * The enqueue methods add incoming heartbeat and biometric data to separate queues for later
 * processing. Setup is skipped while a listener already exists at the address formatted from
 * endpointSettings.
 */
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using IR.Integration.Util;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Integriti.Integration.Interface;
using IR.Integriti.Integration.IntegritiInterface;
using IR.ORM;
using IR.Util;
using IR.Logging;
using InvixiumBiometricPlugin.Models.BiometricsSDK;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        #region Private Functions

        private void Initialize()
        {
            try
            {
                // The listener is rebuilt only when none exists or its BaseUri differs from the
                // current address, so repeated calls with unchanged settings leave the running
                // listener, timer and registration alone.
                if (InvixiumHttpHeartbeatListener == default(InvixiumHttpListener)
                    || InvixiumHttpHeartbeatListener.BaseUri !=
                    string.Format(StringResources.InvixiumIntigrationParent__OpenPanelPort_To__0__, endpointSettings))
                {
                    // This runs before the field is overwritten, while it still refers to the old
                    // listener.
                    UnsubscribeHeartBeatEvents();
                    // UseHttp true selects None; false selects Anonymous.
                    var secType = !endpointSettings.UseHttp
                                   ? HttpListenerManager.SecurityTypes.Anonymous
                                   : HttpListenerManager.SecurityTypes.None;
                    InvixiumHttpHeartbeatListener = new InvixiumHttpListener("",
                        new[] { string.Format(StringResources.InvixiumIntigrationParent__OpenPanelPort_To__0__, endpointSettings) },
                        secType, logger, true);
                    // The delegate is kept in a field so the same instance that is subscribed here
                    // is available for later unsubscription.
                    heartBeatHandler = HandleHeartBeat;
                    InvixiumHttpHeartbeatListener.OnRalronexHeartbeatEventReceived += heartBeatHandler;
                    InvixiumHttpHeartbeatListener?.Start();
                    _biometricDeviceSdkSubscription = InvixiumHttpHeartbeatListener;
                    // The queue is drained every HeartbeatPeriodMs, one heartbeat per pass.
                    EventHeartbeatQueueProcessTimer = new NonReEntrantTimer(ProcessHeartBeats, "", HeartbeatPeriodMs, HeartbeatPeriodMs);
                    DataProcessingManager.RegisterDataProcessingManager(MessageTimeoutMs, HeartbeatPeriodMs);
                }
            }
            catch (Exception ex)
            {
                // Setup errors are logged, not rethrown, so the Info entry below is still written
                // even when setup failed.
                logger.WriteEntry(
                    LogLevel.Error,
                    $"{typeof(InvixiumIntegrationParent).Name} {MethodBase.GetCurrentMethod().Name} {ex})");
            }

            logger.WriteEntry(
                LogLevel.Info,
                $"{typeof(InvixiumIntegrationParent).Name} {MethodBase.GetCurrentMethod().Name} Listening for traffic at '{endpointSettings}'");
        }

        /// <summary>
        /// this will queue up the passed through push notification (heartbeat) data for processing
        /// </summary>
        /// <param name="senderParent"></param>
        /// <param name="cardData"></param>
        private void EnqueueHeartBeat(InvixiumIntegrationParent senderParent,
            PushNotificationHeartBeatData cardData)
        {
            // The sender argument is ignored; only the data is queued.
            heartBeatQueue.Enqueue(cardData);
        }

        private void EnqueueBiometricMessage(InvixiumIntegrationParent senderParent,
             BiometricMessage ixmSessionData)
        {
            // The sender is ignored here as well; the message waits in its queue for later
            // processing.
            biometricMessages.Enqueue(ixmSessionData);
        }
        #endregion
    }
}
