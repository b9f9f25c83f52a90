/*
 * Connects the app's remote-notification model to GCM and Azure Notification Hubs. The constructor
 * checks the device and manifest and registers with GCM under PushService.ProjectId; any failure
 * is only logged. Once a token is known, UpdateRegistration registers a message template with the
 * hub, tagged with the Id of each entry in the element's Elements. UnregisterToken runs the base
 * logic and then removes all of that token's hub registrations.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Gcm.Client;
using WelneRel.Core.Models;
using WindowsAzure.Messaging;

namespace WelneRel.Forms.Droid
{
    public class RemoteNotifications : DefaultRemoteNotifications
    {
        private const string TemplateName = "NBALife";

        private readonly Context _context;
        /// <summary>
        /// The hub is created lazily by CheckHub from HubName and ConnectionString, so both must be
        /// set before the first registration or unregistration.
        /// </summary>
        private NotificationHub _hub;

        public string ConnectionString { get; set; }
        public string HubName { get; set; }

        public RemoteNotifications(Context context)
        {
            try
            {
                _context = context;

                // Check to ensure everything's set up right
                GcmClient.CheckDevice(context);
                GcmClient.CheckManifest(context);

                // Register for push notifications
                GcmClient.Register(context, PushService.ProjectId);
            }
            catch (Exception ex)
            {
                Log.Error(nameof(RemoteNotifications), $"Error in GcmClient: {ex}");
            }
        }

        private void CheckHub()
        {
            if (_hub == null)
            {
                _hub = new NotificationHub(HubName, ConnectionString, _context);
            }
        }

        protected override Task UpdateRegistration()
        {
            // Runs the hub registration on a separate task, so the caller's thread does not wait
            // on it.
            return Task.Factory.StartNew(() =>
            {
                // An empty token means GCM never reported a registration, so there is nothing to
                // register with the hub.
                if (string.IsNullOrEmpty(_token))
                {
                    // We weren't registered, so GCM is not set up
                    return;
                }

                CheckHub();

                try
                {
                    // The hub fills $(message) when sending. The result arrives as the "message"
                    // extra that PushService.OnMessage reads.
                    var template = "{\"data\":{\"message\":\"$(message)\"}}";
                    // Without an element or its elements, the template is registered with no tags.
                    if (_element == null || _element.Elements.Count == 0)
                    {
                        _hub.RegisterTemplate(_token, TemplateName, template, new string[0]);
                    }
                    else
                    {
                        _hub.RegisterTemplate(_token, TemplateName, template, _element.Elements.Select(e => e.Id).ToArray());
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and reported, not rethrown, so the returned task still
                    // completes normally.
                    _gameViewModel.Logger.Important($"Could not register with Notification Hub: {ex}");
                    _gameViewModel.Analytics.SendError(ex);
                }
            });
        }

        public override async Task UnregisterToken(string token)
        {
            await base.UnregisterToken(token);

            CheckHub();

            try
            {
                _hub.UnregisterAll(token);
            }
            catch (Exception ex)
            {
                _gameViewModel.Logger.Important($"Could not unregister from Notification Hub: {ex}");
            }
        }
    }
}
