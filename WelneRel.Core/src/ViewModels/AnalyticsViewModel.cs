/*
 * Collects client analytics events into a thread-safe queue that a caller drains with DequeueAll.
 * Events come from messenger "Analytics" messages, tracked actions, screen changes, errors, and
 * session start, update and end calls. Every public method that enqueues does nothing when the
 * game runs on the server. Screen tracking remembers the last screen and when it began, so each
 * screen change or session end first enqueues the previous screen with its duration. A history of
 * at most five names backs Back navigation, and session updates attach user details only when they
 * changed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;

namespace WelneRel.Core.ViewModels
{
    public class AnalyticsViewModel
    {
        public const string TierId = "PricingTier";

        /// <summary>
        /// Maps each user-detail key to the lookup key its element is resolved by. The "Picture"
        /// entry's value is further treated as an asset key.
        /// </summary>
        public Dictionary<string, string> Segments { get; set; } = new Dictionary<string, string>();
        public readonly DeviceInfo Device = new DeviceInfo();

        public readonly Dictionary<string, string> UserDetails = new Dictionary<string, string>();
        public readonly ConcurrentQueue<AnalyticsEvent> QueuedEvents = new ConcurrentQueue<AnalyticsEvent>();

        private readonly GameViewModel _game;
        private object _handle;
        private DateTime _startSessionTime;
        private DateTime _lastSessionTime;
        private Screen _lastScreen;
        private const int MaxScreens = 5;

        /// <summary>
        /// Holds the element per segment key, stored only after it gave a non-empty value, so
        /// lookups that came back empty are retried on later calls.
        /// </summary>
        private readonly Dictionary<string, ElementViewModel> _cache = new Dictionary<string, ElementViewModel>();
        private readonly object _userDetailsLock = new object();
        private readonly object _screensLock = new object();
        /// <summary>
        /// Navigation history with the newest name last, capped at MaxScreens. All access goes
        /// through _screensLock.
        /// </summary>
        private List<string> _screens = new List<string>();


        public AnalyticsViewModel(GameViewModel gameViewModel)
        {
            _game = gameViewModel;
            // Messages on the "Analytics" channel become named events through OnEvent.
            _handle = _game.Messenger.Subscribe<EventMessage>("Analytics", OnEvent);

            IDeviceInfoService deviceInfoService;
            // When a device info service is registered it is handed this view model; otherwise
            // nothing is initialized here.
            if (ServiceContainer.TryResolve(out deviceInfoService))
            {
                deviceInfoService.Initialize(this);
            }
        }

        private void OnEvent(EventMessage message)
        {
            // Messages whose value is null or renders as empty text are dropped.
            var name = message.Value?.ToString();
            if (!String.IsNullOrEmpty(name))
            {
                var e = new AnalyticsEvent(AnalyticsEventType.Event, Device.Id){Name = name};
                QueuedEvents.Enqueue(e);
            }
        }

        public string LastScreen { get { return _lastScreen?.Name; } }


        /// <summary>
        /// Refreshes UserDetails from the segment elements and returns a copy only if some value
        /// was added or changed; otherwise it returns null, so session events carry details only
        /// when they differ from those last seen. Keys whose element is missing or empty keep their
        /// previous value rather than being removed.
        /// </summary>
        private Dictionary<string, string> GetUserDetails()
        {
            lock (_userDetailsLock)
            {
                var hasChanges = false;
                var userDetails = UserDetails;

                foreach (var item in this.Segments)
                {
                    ElementViewModel element;
                    var value = default(string);
                    if (!_cache.TryGetValue(item.Key, out element))
                    {
                        element = _game.Resolver.Lookup<ElementViewModel>(item.Value);
                        value = element?.Value.Unwrap()?.ToString();
                        if (!String.IsNullOrEmpty(value))
                        {
                            _cache[item.Key] = element;
                        }
                    }
                    else
                    {
                        value = element?.Value.Unwrap()?.ToString();
                    }

                    if (!String.IsNullOrEmpty(value))
                    {
                        // For Picture the value is an asset key: the asset's Url is used as a
                        // format string with the key and "100", and a missing asset leaves the key
                        // unchanged.
                        if (item.Key == "Picture")
                        {
                            var asset = _game.Cache.GetAsset(value);
                            if (asset != null)
                            {
                                value = String.Format(asset.Url, value, "100");
                            }
                        }

                        string existing;
                        if (!userDetails.TryGetValue(item.Key, out existing) || existing != value)
                        {
                            hasChanges = true;
                            userDetails[item.Key] = value;
                        }
                    }
                }

                // Returning a copy lets the event keep its map while later calls go on mutating
                // UserDetails under the lock.
                return hasChanges ? new Dictionary<string, string>(userDetails) : null;
            }
        }

        public void SendAction(ActionViewModel action, bool success)
        {
            if (_game.IsRunningOnServer) return;
            // An action with an empty TrackingId is reported under its Id; otherwise it is
            // reported under the TrackingId.
            var name = String.IsNullOrEmpty(action.Action.TrackingId) ? action.Id : action.Action.TrackingId;
            var e = new AnalyticsEvent(AnalyticsEventType.Event, Device.Id) { Name = name };

            // Only actions with an in-app purchase parameter get an amount and receipt segments.
            // The amount is set only on success, yet a registered attribution service is called
            // with the event's amount either way.
            var inAppPurchase = action.Action.Parameters?.FirstOrDefault(p => p.IsInAppPurchase);
            if(inAppPurchase!=null)
            {
                if (success)
                {
                    e.Amount = GetAmount(action);
                }
                var receipt = _game.GetParameter(inAppPurchase.Id) as Receipt;
                if(receipt!=null)
                {
                    IAttributionService attributionService;
                    if(ServiceContainer.TryResolve(out attributionService))
                    {
                        attributionService.TrackPurchase(receipt, e.Amount);
                    }

                    e.Segments.Add("Id", receipt.Id);
                    e.Segments.Add("Store", receipt.Store.ToString());
                }
            }

            e.Segments.Add("Success", success.ToString());
            e.Segments.Add("Path", action.Path);
            QueuedEvents.Enqueue(e);
        }

        public void StartSession()
        {
            if (_game.IsRunningOnServer) return;
            // Both clocks restart: _startSessionTime feeds crash durations, and _lastSessionTime
            // feeds update and end intervals.
            _startSessionTime = _lastSessionTime = DateTime.UtcNow;

            var e = new AnalyticsEvent(AnalyticsEventType.StartSession, Device.Id);
            QueuedEvents.Enqueue(e);

            // A screen left over from before this session is announced again with its clock
            // restarted, so its next duration counts only from the session start.
            var screen = _lastScreen;
            if (screen != null)
            {
                screen.Time = _startSessionTime;
                var screenEvent = new AnalyticsEvent(AnalyticsEventType.Screen, Device.Id) {Name = screen.Name};
                screenEvent.Segments["visit"] = "1";
                screenEvent.Segments["name"] = screen.Name;
                screenEvent.Segments["start"] = "1";
                screenEvent.Segments["segment"] = Device.OS;
                QueuedEvents.Enqueue(screenEvent);
            }
        }

        public void SendScreen(string name)
        {
            SendScreen(name, false);
        }

        private void SendScreen(string name, bool isBack)
        {
            if (_game.IsRunningOnServer) return;
            // Back navigation and the literal name "Back" are not pushed, so the history holds
            // only screens reached forward.
            if (!isBack && name != "Back")
            {
                lock (_screensLock)
                {
                    _screens.Add(name);
                    // At most five names are kept, dropping the oldest: a sixth screen pushes out
                    // the first.
                    while (_screens.Count > MaxScreens)
                    {
                        _screens.RemoveAt(0);
                    }
                }
            }

            var newScreen = new AnalyticsEvent(AnalyticsEventType.Screen, Device.Id) { Name = name };
            newScreen.Segments["visit"] = "1";
            newScreen.Segments["name"] = name;
            newScreen.Segments["segment"] = Device.OS;

            var now = DateTime.UtcNow;
            var lastScreen = _lastScreen;
            // The first screen is flagged start. After that, the previous screen is closed out
            // with its elapsed time before the new one is recorded.
            if(lastScreen == null)
            {
                newScreen.Segments["start"] = "1";
            }
            else
            {
                var lastEvent = new AnalyticsEvent(AnalyticsEventType.Screen, Device.Id)
                {
                    Name = lastScreen.Name,
                    Duration = now - lastScreen.Time
                };
                lastEvent.Segments["name"] = lastScreen.Name;
                lastEvent.Segments["segment"] = Device.OS;
                QueuedEvents.Enqueue(lastEvent);
            }

            _lastScreen = new Screen {Name = name, Time = now};
            QueuedEvents.Enqueue(newScreen);
        }

        /// <summary>
        /// Pops the current screen and re-sends the one before it. Example: history [A, B, C]
        /// reports B and leaves [A, B]; a further Back reports A and leaves [A]; then [A] empties
        /// and reports "Back". Returns null on the server.
        /// </summary>
        public string Back()
        {
            if (_game.IsRunningOnServer) return null;
            string name = null;

            lock (_screensLock)
            {
                if (_screens.Count > 1)
                {
                    name = _screens[_screens.Count - 2];
                }
                if (_screens.Count > 0)
                {
                    _screens.RemoveAt(_screens.Count - 1);
                }
            }


            if (!String.IsNullOrEmpty(name))
            {
                SendScreen(name, true);
                return name;
            }
            SendScreen("Back", true);
            return "Back";
        }

        class Screen
        {
            public string Name { get; set; }
            public DateTime Time { get; set; }
        }

        public void SendError(Exception exc)
        {
            if (_game.IsRunningOnServer) return;

            // A ReasonException is reported through its Reason, which can make it an
            // expected-error event instead of a crash.
            var reason = exc as ReasonException;
            if(reason!=null)
            {
                SendError(reason.Reason);
                return;
            }

            // Crash duration counts from StartSession; before any session, _startSessionTime is
            // still DateTime.MinValue, so the span is very large.
            var crashEvent = new AnalyticsEvent(AnalyticsEventType.Crash, Device.Id)
            {
                Message = exc.Message,
                Stacktrace = exc.StackTrace,
                Duration = DateTime.UtcNow - _startSessionTime
            };

            QueuedEvents.Enqueue(crashEvent);
        }

        public void SendError(Reason reason)
        {
            if (_game.IsRunningOnServer) return;

            // Reasons with a user-facing message count as expected and go out as an ExpectedError
            // event; reasons without one are sent as crashes.
            if (String.IsNullOrEmpty(reason.UserMessage))
            {
                var crashEvent = new AnalyticsEvent(AnalyticsEventType.Crash, Device.Id)
                {
                    Message = reason.Message,
                    Stacktrace = reason.StackTrace,
                    Duration = DateTime.UtcNow - _startSessionTime
                };
                QueuedEvents.Enqueue(crashEvent);
            }
            else
            {
                var errorEvent = new AnalyticsEvent(AnalyticsEventType.Event, Device.Id) { Name = "ExpectedError" };
                errorEvent.Segments.Add("Reason", reason.UserMessage);
                QueuedEvents.Enqueue(errorEvent);
            }
        }

        public void UpdateSession()
        {
            if (_game.IsRunningOnServer) return;
            var userDetails = GetUserDetails();

            var e = new AnalyticsEvent(AnalyticsEventType.UpdateSession, Device.Id)
            {
                Duration = GetSessionDuration(),
                UserDetails = userDetails
            };
            QueuedEvents.Enqueue(e);
        }

        public void EndSession()
        {
            if (_game.IsRunningOnServer) return;
            // The current screen's time is flushed and its clock reset, so a later screen change
            // or session end does not count this stretch twice.
            var screen = _lastScreen;
            if (screen != null)
            {
                var now = DateTime.UtcNow;
                var e = new AnalyticsEvent(AnalyticsEventType.Screen, Device.Id)
                {
                    Name = screen.Name,
                    Duration = now - screen.Time,
                };
                e.Segments["name"] = screen.Name;
                e.Segments["segment"] = Device.OS;
                QueuedEvents.Enqueue(e);
                screen.Time = now;
            }
            var userDetails = GetUserDetails();

            var evt = new AnalyticsEvent(AnalyticsEventType.EndSession, Device.Id)
            {
                Duration = GetSessionDuration(),
                UserDetails = userDetails
            };
            QueuedEvents.Enqueue(evt);
        }

        /// <summary>
        /// Returns the time since the previous start, update or end, then resets the mark so
        /// successive events carry non-overlapping spans. Example: start at 0 s, update at 300 s
        /// gives 300 s, then end at 420 s gives 120 s.
        /// </summary>
        private TimeSpan GetSessionDuration()
        {
            var now = DateTime.UtcNow;
            var duration = now - _lastSessionTime;
            _lastSessionTime = now;
            return duration;
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is queued. Events added while
        /// draining are included until the queue reads empty.
        /// </summary>
        public List<AnalyticsEvent> DequeueAll()
        {
            if (QueuedEvents.Count == 0)
            {
                return null;
            }
            var all = new List<AnalyticsEvent>(QueuedEvents.Count);
            AnalyticsEvent evt;
            while (QueuedEvents.TryDequeue(out evt))
            {
                all.Add(evt);
            }

            return all;
        }

        /// <summary>
        /// Maps the parent's PricingTier child to a price, and any unlisted tier gives 0. Example:
        /// tier 5 returns 4.99 and tier 3 returns 0.
        /// </summary>
        private double GetAmount(ActionViewModel action)
        {
            switch(action.Parent.LookupChildAsInt(TierId))
            {
                case 1:
                    return 0.99;
                case 2:
                    return 1.99;
                case 5:
                    return 4.99;
                case 10:
                    return 9.99;
                case 30:
                    return 29.99;
                case 50:
                    return 49.99;
                case 52:
                    return 59.99;
                case 60:
                    return 99.99;
                default:
                    return 0;
            }
        }
    }
}
