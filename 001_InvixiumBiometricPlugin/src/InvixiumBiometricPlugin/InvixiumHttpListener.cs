/*
 * Handles HTTP webhook requests that the HttpListenerManager base hands to ProcessRequest, one at
 * a time per request container. Each instance runs in one of two modes, fixed at construction:
 * heartbeat listeners parse PushNotificationHeartBeatData JSON with Newtonsoft.Json, and the
 * others parse BiometricMessage bodies through SerializeHelper. Parsed payloads go to subscribers
 * through the two Received events, then a reply is written on the same request container. The
 * logging oracle lives in a base field and can be replaced while running through UpdateLogger.
 */
using IR.Integration.Util;
using IR.Logging;
using IR.Util;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;

namespace InvixiumBiometricPlugin
{
    public class InvixiumHttpListener : HttpListenerManager
    {
        public event EventHandler<EventArgs<BiometricMessage>> OnRalronexEventReceived;
        public event EventHandler<EventArgs<PushNotificationHeartBeatData>> OnRalronexHeartbeatEventReceived;
        public string WebhookUrl { get { return _webhookUrl; } }
        public event EventHandler LogMessage;
        public event EventHandler EventMessage;

        #region Constants
        const string JSON_MIME_TYPE = "application/json";
        const string TAG = "InvixiumHttpListener::";
        #endregion

        #region Member Variables
        /// <summary>
        /// Set once in the constructor and decides which handler ProcessRequest calls for every
        /// request.
        /// </summary>
        readonly bool _isHeartBeatListener;
        readonly string _webhookUrl;
        #endregion

        /// <summary>
        /// The hashKey and securityType arguments are not passed on, so the base always gets
        /// SecurityTypes.None, empty strings and DataFormat.Unknown. The webhook URL is the first
        /// prefix, or null when prefixes is empty.
        /// </summary>
        public InvixiumHttpListener(string hashKey, string[] prefixes, SecurityTypes securityType, IR.Integration.Util.LoggingOracle loggingOracle, bool isHeartBeatListener = false)
            : base(prefixes, SecurityTypes.None, "",
                  "", loggingOracle, DataFormat.Unknown)
        {
            m_loggingOracle = loggingOracle;
            _webhookUrl = prefixes.FirstOrDefault();
            _isHeartBeatListener = isHeartBeatListener;

            Log(LogLevel.TRACE, "Created all listeners for webhook");
        }

        /// <summary>
        /// Used to update logging oracle when user changes any logger setting in Integriti
        /// </summary>
        public void UpdateLogger(IR.Integration.Util.LoggingOracle loggingOracle)
        {
            m_loggingOracle = loggingOracle;
        }

        protected override void ProcessRequest(ListenerRequestContainer requestContainer)
        {
            Log(LogLevel.TRACE, "Begin processing with new request container");

            string requestData = string.Empty;

            try
            {
                var requestHeaders = requestContainer.Context.Request.Headers;
                requestData = GetRequestData(requestContainer);

                // Requests to a heartbeat listener never reach the notification handler, and the
                // reverse.
                if (_isHeartBeatListener)
                {
                    ProcessPushHeartbeatRequest(requestData, requestContainer);
                }
                else
                {
                    ProcessPushNotificationRequest(requestData, requestContainer);
                }
            }
            catch (Exception ex)
            {
                // requestData is still the empty string if GetRequestData threw, so the "Url not
                // set" text shows only when it returned null.
                Log(LogLevel.ERROR, "Failed to process webhook request for: " + (requestData ?? "Url not set in request info"), ex);

                SendResponse(requestContainer, "Action failed while trying to process", HttpStatusCode.InternalServerError);
            }
        }

        private void ProcessPushHeartbeatRequest(string requestData, ListenerRequestContainer requestContainer)
        {
            try
            {
                if (requestContainer.Context.Request.Url.AbsoluteUri.ToLower() != (WebhookUrl.TrimEnd('/') + "/pushheartbeatnotificationevent").ToLower())
                {
                    SendResponse(requestContainer, "pushheartbeatnotificationevent", HttpStatusCode.OK, "OK");
                    return;
                }

                Log(LogLevel.TRACE, string.Format("{0}{1} Verb: {3}, Url: {4}, Data: {2}, RequestContainer data: {5}, {6}", TAG, "Ralronex Heartbeat", requestData, requestContainer.Context.Request.HttpMethod.ToUpper(), requestContainer.Context.Request.Url, requestContainer.Context.Request.Url.AbsolutePath, requestContainer.Context.Request.Url.AbsoluteUri));

                // At the matching URI, a non-POST request or an empty body falls through, and this
                // method sends no reply.
                if (!string.IsNullOrEmpty(requestData) && requestContainer.Context.Request.HttpMethod.ToUpper() == "POST")
                {
                    if (requestContainer.Context.Request.Url.AbsoluteUri.ToLower() == (WebhookUrl.TrimEnd('/') + "/pushheartbeatnotificationevent").ToLower())
                    {
                        Log(LogLevel.TRACE, string.Format("{0} Url: {1}, {2}, {3}, Data: ", TAG, requestContainer.Context.Request.Url, requestContainer.Context.Request.Url.AbsolutePath, requestContainer.Context.Request.Url.AbsoluteUri) + requestData);

                        // Parse errors here go to the catch below, which only logs, so no reply is
                        // sent from this method.
                        var pushNotificationData = JsonConvert.DeserializeObject<PushNotificationHeartBeatData>(requestData ?? "");
                        OnRalronexHeartbeatEvent(pushNotificationData.ToEventArgs());

                        // The reply is sent only after every heartbeat subscriber has returned.
                        SendResponse(requestContainer, "pushheartbeatnotificationevent", HttpStatusCode.OK, "OK");
                    }
                }
            }
            catch (Exception ex)
            {
                Log(LogLevel.WARN, string.Format("Caught an exception in processing Ralronex Heartbeat request. Exception: {0}", ex));
            }
        }

        private void ProcessPushNotificationRequest(string requestData, ListenerRequestContainer requestContainer)
        {
            try
            {
                Log(LogLevel.TRACE, string.Format("{0}{1} Verb: {3}, Url: {4}, Data: {2}", TAG, "Ralronex Events", requestData, requestContainer.Context.Request.HttpMethod.ToUpper(), requestContainer.Context.Request.Url));

                // Only a POST with a non-empty body is parsed. Anything else gets 400 Bad Request.
                if (string.IsNullOrEmpty(requestData) || requestContainer.Context.Request.HttpMethod.ToUpper() != "POST")
                {
                    SendResponse(requestContainer, "Pushnotification up", HttpStatusCode.BadRequest);
                    return;

                }
                Log(LogLevel.TRACE, string.Format("{0} Url: {1}", TAG, requestContainer.Context.Request.Url));

                var ixm = SerializeHelper.DeserializeItem<BiometricMessage>(requestData);

                // Subscribers run on this request's thread before the 200 reply is written, so a
                // slow handler delays the response.
                OnRalronexEvent(ixm.ToEventArgs());

                // The success reply reuses the heartbeat text, with status 200 and "OK".
                SendResponse(requestContainer, "pushheartbeatnotificationevent", HttpStatusCode.OK, "OK");
            }
            catch (Exception ex)
            {
                Log(LogLevel.WARN, string.Format("Caught an exception in processing Ralronex Events request. Exception: {0}", ex));
            }
        }

        private void OnRalronexEvent(EventArgs<BiometricMessage> eventArgs)
        {
            // Null-conditional invoke, so raising the event with no subscribers does nothing.
            OnRalronexEventReceived?.Invoke(this, eventArgs);
        }

        private void OnRalronexHeartbeatEvent(EventArgs<PushNotificationHeartBeatData> eventArgs)
        {
            // Same pattern as the notification event, used only by heartbeat listeners.
            OnRalronexHeartbeatEventReceived?.Invoke(this, eventArgs);
        }
    }
}
