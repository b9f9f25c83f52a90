using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace WelneRel.Core.ViewModels
{
    /// <summary>
    /// Checks the status document at Url before the game talks to its server, e.g.
    /// {"Maintenance": true, "Message": "Back at 10:00", "MinimumVersion": "1.4.0"}. Maintenance
    /// true stops with MaintenanceException; a MinimumVersion above the device's AppVersion stops
    /// with AppUpdateException. An empty Url, or a document that cannot be fetched or read, lets
    /// the game go on.
    /// </summary>
    public class MaintenanceViewModel
    {
        private readonly GameViewModel _gameViewModel;
        private readonly HttpClient _client = new HttpClient();
        private readonly object _lock = new object();
        private Task _ping;

        public MaintenanceViewModel(GameViewModel gameViewModel)
        {
            _gameViewModel = gameViewModel;
        }

        public string Url { get; set; }

        /// <summary>
        /// A check made while another is in flight waits for that one instead of sending a second
        /// request.
        /// </summary>
        public Task Check(CancellationToken cancellationToken = default(CancellationToken))
        {
            var url = Url;
            if (string.IsNullOrEmpty(url))
                return Task.FromResult(true);

            lock (_lock)
            {
                if (_ping == null || _ping.IsCompleted)
                    _ping = Ping(url, cancellationToken);
                return _ping;
            }
        }

        private async Task Ping(string url, CancellationToken cancellationToken)
        {
            JObject status;
            try
            {
                var response = await _client.GetAsync(url, cancellationToken);
                response.EnsureSuccessStatusCode();
                status = JObject.Parse(await response.Content.ReadAsStringAsync());
            }
            catch (Exception e) when (!cancellationToken.IsCancellationRequested)
            {
                _gameViewModel.Logger.Important("Maintenance check failed: " + e.Message);
                return;
            }

            if ((bool?)status["Maintenance"] == true)
                throw new MaintenanceException((string)status["Message"] ?? "MaintenanceMode");

            Version minimum, current;
            if (Version.TryParse((string)status["MinimumVersion"], out minimum)
                && Version.TryParse(_gameViewModel.Analytics.Device.AppVersion, out current)
                && current < minimum)
                throw new AppUpdateException("AppNeedsUpdating: version " + current + " is below " + minimum);
        }
    }
}
