/*
 * Drives the game clock from a thread-pool timer. Each tick advances the game view model's time by
 * Interval. When the server's last action is older than HeartbeatInterval, the tick also runs the
 * "Online" action as a heartbeat and resets that timestamp. Start creates the timer and Stop
 * disposes it. The server and the action are resolved on first use and then cached.
 */
using System;
using System.Threading;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
    public class GameLoop
    {
        readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
        IServer _server;
        ActionViewModel _online;
        object _lock = new object();
        System.Threading.Timer _timer;

        public GameLoop()
        {
            Interval = TimeSpan.FromSeconds(1);
            HeartbeatInterval = TimeSpan.FromMinutes(1);
        }

        public TimeSpan Interval { get; set; }

        public TimeSpan HeartbeatInterval { get; set; }

        public void Start()
        {
            // Calling Start again while running does nothing, so only one timer ever ticks.
            if (_timer != null)
                return;

            // The first tick comes after one Interval and then repeats every Interval; the
            // defaults are one second, with a one-minute heartbeat.
            _timer = new System.Threading.Timer(OnTick, null, Interval, Interval);
        }

        public void Stop()
        {
            _timer?.Dispose();
            _timer = null;
        }

        async void OnTick(object state)
        {
            _gameViewModel.Update(_gameViewModel.Time.Add(Interval));

            if (_server == null)
                _server = ServiceContainer.Resolve<IServer>();

            // A null LastAction means no heartbeat is sent until the server records an action.
            if (_server.LastAction != null && DateTime.UtcNow - _server.LastAction.Value > HeartbeatInterval)
            {
                if (_online == null)
                    _online = _gameViewModel.Resolver.Lookup<ActionViewModel>("Online");

                if (_online != null)
                {
                    await _online.Execute();
                    // The timestamp is reset only after the action completes, so a slow action can
                    // let later ticks start another heartbeat.
                    _server.LastAction = DateTime.UtcNow;
                }
            }
        }
    }
}
