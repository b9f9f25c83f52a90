/*
 * Runs one game session end to end. The constructor takes each service from ServiceContainer,
 * registering a default when none is there, and builds the helper view models that share this
 * instance. LoadFromServer logs in or creates a user, loads the language, parses the game
 * definition through Load and preloads images while reporting progress. Load builds the root
 * element view model from the parsed tree and a state, initializes the notification, achievement
 * and Facebook services, then calls Update. SendToBackground and BringToForeground stop and
 * restart the game loop and external services; BringToForeground re-authenticates and swaps in
 * server state through UpdateState.
 */
using System;
using PCLStorage;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Collections.Concurrent;
using Newtonsoft.Json;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.Models.Random;
using WelneRel.Core.Services;

namespace WelneRel.Core.ViewModels
{
    public class GameViewModel : BasePropertyChanged, IDisposable
    {
        public readonly Messenger Messenger;
        public readonly TargetResolver Resolver;

        public readonly Logger Logger;
        public readonly SettingsViewModel Settings;
        public readonly LanguageViewModel Language;

        public readonly ExternalViewModel External;
        public readonly MaintenanceViewModel Maintenance;
        public readonly AnalyticsViewModel Analytics;

        public readonly ImageCache Cache;
        public readonly IServer Server;
        public readonly ILocalNotifications LocalNotifications;
        public readonly IRemoteNotifications RemoteNotifications;
        public readonly IRandomNumberGenerator Random;

        public readonly IParameterService ParameterService;
        public readonly IAchievementService Achievements;
        public readonly FacebookService Facebook;

        public readonly LazyLoader Loader;

        /// <summary>
        /// Element tree parsed by the last Load; RootElement is the view model built over it.
        /// </summary>
        internal Element Root;
        public ElementViewModel RootElement;

        /// <summary>
        /// Of these three, only AggregatorId is read in this class: Load asks the loader for
        /// aggregators only when running on the server with a non-empty AggregatorId.
        /// </summary>
        public string AggregatorId;
        public string AggregatorInstanceId;
        public ElementState AggregatorState;

        /// <summary>
        /// Each entry holds either a Target (a path reference resolved against RootElement) or a
        /// plain Value; GetParameter returns Target when both are set.
        /// </summary>
        internal Dictionary<string, ParameterValue> Parameters = new Dictionary<string, ParameterValue>();

        /// <summary>
        /// True only while UpdateState's body runs, exposed through IsUpdateStateInProgress; the
        /// finally block clears it even when the element update throws.
        /// </summary>
        bool _updateStateInProgress;
        /// <summary>
        /// Set for the whole of LoadFromServer; SendToBackground and BringToForeground return at
        /// once while it is set.
        /// </summary>
        bool _loadInProgress;

        /// <summary>
        /// Replaced wholesale by UpdateState and by Load when given a state, so a reference taken
        /// earlier from State can go stale.
        /// </summary>
        private GameState _state = new GameState();
        /// <summary>
        /// Taken by Update and UpdateState; it is public, so outside code can lock on it to avoid
        /// running between a tick and a state swap.
        /// </summary>
        public readonly object GameLock = new object();

        /// <summary>
        /// A logger passed in replaces the registered one. Otherwise an already registered logger
        /// is reused, or a DebugLogger is registered. Omitting gameId gives "WelneRel".
        /// </summary>
        public GameViewModel(string gameId = null, Logger logger = null, IRemoteNotifications remoteNotifications = null)
        {
            Id = gameId ?? "WelneRel";
            // Only registered, not kept in a field: this makes sure the container has an
            // IExternalActionService.
            ServiceContainer.ResolveOrRegister<IExternalActionService>(() => new DefaultExternalActionService());

            Messenger = new Messenger();
            Resolver = new TargetResolver(this);

            if (logger == null)
                Logger = ServiceContainer.ResolveOrRegister<Logger>(() => new DebugLogger());
            else
                ServiceContainer.Register(Logger = logger);

            // Must come after the logger is set up, because the default server is built with the
            // Logger field.
            Server = ServiceContainer.ResolveOrRegister<IServer>(() => new DefaultServer(Logger));

            LocalNotifications = ServiceContainer.ResolveOrRegister<ILocalNotifications>(() => new DefaultLocalNotifications());
            // A passed-in instance is used but, unlike a passed logger, is not registered in the
            // container.
            RemoteNotifications = remoteNotifications ?? ServiceContainer.ResolveOrRegister<IRemoteNotifications>(() => new DefaultRemoteNotifications());
            ServiceContainer.ResolveOrRegister<ISettings>(() => new DefaultSettings());

            Cache = ServiceContainer.ResolveOrRegister(() => new ImageCache());
            ParameterService = ServiceContainer.ResolveOrRegister<IParameterService>(() => new DefaultParameterService());
            Achievements = ServiceContainer.ResolveOrRegister<IAchievementService>(() => new DefaultAchievementService());
            Facebook = ServiceContainer.ResolveOrRegister(() => new FacebookService());

            // A generator from the container wins; otherwise a new Mcg59 generator bound to this
            // game is made, and it is not registered.
            if (!ServiceContainer.TryResolve<IRandomNumberGenerator>(out Random))
                Random = new Mcg59RandomNumberGenerator(this);

            Settings = new SettingsViewModel();
            Language = new LanguageViewModel(this);

            External = new ExternalViewModel(this);
            Analytics = new AnalyticsViewModel(this);
            Maintenance = new MaintenanceViewModel(this);

            Loader = new LazyLoader();

            // Runs after every other member is assigned, so the server gets a fully built
            // instance.
            Server.Initialize(this);
        }

        public string Id { get; set; }
        public DateTime Time => _state.Time;
        public GameState State => _state;

        public bool IsRunningOnServer { get; set; }
        public bool IsUpdateStateInProgress => _updateStateInProgress;

        /// <summary>
        /// Pre-increment on counters stored in GameState: a counter at 0 hands out 1 first. The
        /// counters travel with the state, so UpdateState or Load with a state also switches to
        /// that state's sequence.
        /// </summary>
        internal int GetCloneId() { return ++_state.CloneId; }
        internal int GetActionId() { return ++_state.ActionId; }

        /// <summary>
        /// An unknown name and a stored null both give null.
        /// </summary>
        public object GetParameter(string name)
        {
            ParameterValue value;
            if (Parameters.TryGetValue(name, out value))
                return value.Target ?? value.Value;
            return null;
        }

        public void SetParameterToElement(string name, ElementViewModel element)
        {
            // Stores the element's path relative to RootElement, not the element itself, and marks
            // the entry readonly.
            var target = new TargetValue { Target = element.Path, Parent = RootElement };
            ParameterValue value;
            // An existing entry is updated in place, so anyone holding that ParameterValue sees
            // the change.
            if (!Parameters.TryGetValue(name, out value))
                Parameters[name] = value = new ParameterValue();
            value.Target = target;
            value.Value = null;
            value.IsReadonly = true;

            Messenger.FireTrigger(target, name);
        }

        public void SetParameter(string name, ParameterValue value)
        {
            value.Target.SetParentIfNeeded(RootElement);
            value.Value.SetParentIfNeeded(RootElement);

            ParameterValue parameter;
            // A new name stores the passed object itself; an existing name has only Target and
            // Value copied in, so its IsReadonly flag is kept.
            if (!Parameters.TryGetValue(name, out parameter))
                Parameters[name] = parameter = value;
            else
            {
                parameter.Target = value.Target;
                parameter.Value = value.Value;
            }

            // The trigger carries the same value GetParameter would return: Target when present,
            // else Value.
            Messenger.FireTrigger(value.Target ?? value.Value, name);
        }

        public void SetParameter(string name, object value, bool isReadonly = false)
        {
            value.SetParentIfNeeded(RootElement);

            ParameterValue parameter;
            if (!Parameters.TryGetValue(name, out parameter))
                Parameters[name] = parameter = new ParameterValue();
            // Target is cleared so GetParameter returns this plain value rather than a stale
            // reference.
            parameter.Target = null;
            parameter.Value = value;
            parameter.IsReadonly = isReadonly;

            Messenger.FireTrigger(value, name);
        }

        public void ClearParameter(string name)
        {
            // Removing a missing name does nothing, but the trigger still fires with null.
            Parameters.Remove(name);
            Messenger.FireTrigger(null, name);
        }

        public void ClearParameters()
        {
            // Fires no triggers, unlike ClearParameter, and also clears the external view model.
            Parameters.Clear();
            External.Clear();
        }

        public virtual void Update(DateTime time)
        {
            lock (GameLock)
            {
                // Time is set before publishing, so handlers reading Time during the UpdateMessage
                // see the new tick; Batcher.Run follows inside the same lock.
                _state.Time = time;

                Messenger.Publish(new UpdateMessage { Time = time });
                Batcher.Run();
            }
        }

        // ----- CLOUD CONTROLS -----
        public async Task SendToBackground()
        {
            if (_loadInProgress)
                return;

            // Cancels a BringToForeground still in flight; that call then logs the cancellation
            // instead of throwing.
            _backgroundCancellationSource?.Cancel();

            GameLoop gameLoop;
            if (ServiceContainer.TryResolve<GameLoop>(out gameLoop))
                gameLoop.Stop();

            // External.Stop is started now but awaited later, so it runs alongside the Offline
            // action.
            var externalTask = External.Stop();
            // Send out an offline activity request
            var offline = Resolver.Lookup<ActionViewModel>("Offline", null);
            if (offline != null)
                await offline.Execute();

            Server.LastAction = null;

            await externalTask;

            // Wait for pending requests
            await Server.WaitForPendingRequests();
        }

        CancellationTokenSource _backgroundCancellationSource;
        /// <summary>
        /// Only AppUpdateException, MaintenanceException and other errors propagate; cancellations
        /// are logged and swallowed. TaskCanceledException derives from OperationCanceledException,
        /// so both catches handle it the same way.
        /// </summary>
        public async Task BringToForeground()
        {
            try
            {
                if (_loadInProgress)
                    return;

                // Starts before the IsFaulted check, so an analytics session begins even when
                // foregrounding is skipped.
                Analytics.StartSession();

                if (Server.IsFaulted)
                {
                    Logger.Important("Skipping BringToForeground IsFaulted=True.");
                    return;
                }

                // Kept in the field so a later SendToBackground can cancel every await below.
                var cancellationSource = _backgroundCancellationSource = new CancellationTokenSource();

                // First do a maintenance ping if there isn't one in flight.
                await Maintenance.Check(cancellationSource.Token);

                // Make sure all resources are uploaded after auth
                await Server.WaitForPendingRequests(cancellationSource.Token);

                var client = Server.Client;
                // We specifically don't want to use the cached
                // auth token, because we're coming back from
                // background and need a new one.
                client.AuthToken = null;
                await client.AuthenticateIfNeeded(cancellationSource.Token);

                var externalTask = External.Start();

                // After auth we need to get the server state
                var state = await client.GetState(new LoginRequest
                {
                    Device = Analytics.Device,
                    Events = Analytics.DequeueAll(),
                }, cancellationSource.Token);

                // Runs before the game loop restarts, so the first tick works on the server state.
                UpdateState(state);

                GameLoop gameLoop;
                if (ServiceContainer.TryResolve<GameLoop>(out gameLoop))
                    gameLoop.Start();

                // we need to allow External.Start() to
                // resolve the outstanding keys at this
                // point as the UpdateState action above
                // needs to fire all the external keys
                await externalTask;
            }
            catch (AppUpdateException)
            {
                throw;
            }
            catch (MaintenanceException)
            {
                throw;
            }
            catch (TaskCanceledException)
            {
                Logger.Important("BringToForeground cancelled.");
            }
            catch (OperationCanceledException)
            {
                Logger.Important("BringToForeground cancelled.");
            }
            catch
            {
                throw;
            }
        }

        public void UpdateState(GameState state)
        {
            // The new state is in place before the random generator refreshes, and the root
            // element is updated last; before any Load, RootElement is null and only the state is
            // swapped.
            lock (GameLock)
            {
                _updateStateInProgress = true;
                try
                {
                    _state = state;
                    UpdateRandomState();

                    if (RootElement != null)
                        RootElement.UpdateState(state.RootElement);
                }
                finally
                {
                    _updateStateInProgress = false;
                }
            }
        }

        public void Logout()
        {
            // Clears credentials on the client only; Settings keep the saved username and
            // password, and LoadFromServer copies them back into the client.
            Server.Client.Username = Server.Client.Password = Server.Client.AuthToken = null;
        }

        /// <summary>
        /// Progress with a callback: 5, 10, 50, 55, 60, then the images share 100 - 60 - 3 = 37
        /// equally, e.g. 37 / 10 = 3.7 per file for 10 files, reaching about 97 before the final
        /// 100.
        /// </summary>
        public async Task LoadFromServer(Action<double> percentageCallback = null)
        {
            try
            {
                _loadInProgress = true;

                double percent = 0;
                // Cleared at the start so a fault from an earlier run doesn't fail this load; a
                // fault set during this load throws near the end.
                Server.IsFaulted = false;
                percentageCallback?.Invoke(percent += 5);

                await Settings.Load();

                var client = Server.Client;
                client.Username = Settings.Username;
                client.Password = Settings.Password;

                percentageCallback?.Invoke(percent += 5);

                await Maintenance.Check(); // Do this before LoginRequest

                percentageCallback?.Invoke(percent += 40);

                LoginResponse response;
                // An empty saved username means a new account: production uses a random GUID
                // password, other builds a fixed one, and the client's resulting credentials are
                // saved to Settings.
                if (string.IsNullOrEmpty(Settings.Username))
                {
                    // New game.
                    var password = Platform.IsProduction ? Guid.NewGuid().ToString("N") : "DevPassword1";
                    response = await client.NewUser(new LoginRequest
                    {
                        Device = Analytics.Device,
                        Events = Analytics.DequeueAll(),
                        Password = password,
                    });

                    Settings.Username = client.Username;
                    Settings.Password = client.Password;
                    await Settings.Save(); // Save new username to settings
                }
                else
                {
                    // Load saved state from server.
                    response = await client.Login(new LoginRequest
                    {
                        Device = Analytics.Device,
                        Events = Analytics.DequeueAll(),
                    });
                }

                percentageCallback?.Invoke(percent += 5);
                Language.Load(response.Language);
                percentageCallback?.Invoke(percent += 5);

                // Parsing and building view models runs on a separate task.
                await Task.Factory.StartNew(() => Load(new MemoryStream(response.Game), response.State));

                Task externalTask = null;
                // Checked after a new user's name is copied into Settings, so the result depends
                // on the client holding a username at that point.
                if (!string.IsNullOrEmpty(Settings.Username))
                    externalTask = External.Login();

                double imagePercent = (100 - percent - 3); // We reserve the remainder for post processing
                var lockObj = new object();
                await Cache.LoadUrls(response.Images, (file, count, total) =>
                {
                    // The first report (count 0) only gives the total; each file adds its share.
                    if (count == 0)
                        return;
                    lock (lockObj) // Ensure multiple triggering threads don't skip a percentage.
                        percentageCallback?.Invoke(percent += (imagePercent / total));
                });

                if (externalTask != null)
                    await externalTask;

                // Runs after image loading and the external login have finished, so a fault raised
                // while they ran still fails the load.
                if (Server.IsFaulted)
                    throw new Exception("Server is in faulted state!");

                percentageCallback?.Invoke(100);
            }
            finally
            {
                _loadInProgress = false;
            }
        }

        internal void Load(Element game, GameState state = null, DateTime? time = null)
        {
            // The element is serialized and parsed again, so the view models are built from a
            // fresh tree, not from the object passed in.
            Load(Json.ToStream(game), state, time, 0);
        }

        public void Load(MemoryStream stream, GameState state = null, DateTime? time = null, int segment = 0)
        {
            Loader.SetStream(stream);
            Root = Loader.Load(new Json.Options
            {
                LoadAggregators = IsRunningOnServer && !string.IsNullOrEmpty(AggregatorId),
            });

            DateTime timeValue;
            // Without a state, the current state object is kept and only its time (default UtcNow)
            // and segment change; with a state, it replaces _state, and a given time overrides its
            // Time once Update runs.
            if (state == null)
            {
                timeValue = _state.Time = time ?? DateTime.UtcNow;
                _state.SegmentId = segment;
            }
            else
            {
                timeValue = time ?? state.Time;
                _state = state;
            }

            UpdateRandomState();

            var elementState = state?.RootElement;
            // The view model type follows the runtime type of Root, checking Resource before
            // Queue; the element state is cast to the matching state type, so a state of another
            // type throws InvalidCastException.
            var resourceElem = Root as Resource;
            if (resourceElem != null)
                RootElement = new ResourceViewModel(this, null, resourceElem, (ResourceState)elementState, null);
            else
            {
                var queueElem = Root as Queue;
                if (queueElem != null)
                    RootElement = new QueueViewModel(this, null, queueElem, (QueueState)elementState, null);
                else
                    RootElement = new ElementViewModel(this, null, Root, elementState, null);
            }
            // Links the game state to the view model's state, which matters when no element state
            // was passed in.
            _state.RootElement = RootElement.State;

            // Services start only after RootElement exists, and the first Update runs last with
            // everything in place.
            RootElement.Initialize();
            RemoteNotifications.Initialize(this);
            Achievements.Initialize(this);
            Facebook.Initialize(this);

            Update(timeValue);
        }

        void UpdateRandomState()
        {
            (Random as IRandomNumberGeneratorWithState)?.UpdateState();
        }

        public void Dispose()
        {
            // Every member is null-checked, and the auth token is dropped so the client holds no
            // token after disposal.
            var client = Server?.Client;
            if (client != null)
                client.AuthToken = null;
            Messenger?.Dispose();
            External?.Dispose();
            RootElement?.Dispose();
            Loader?.Dispose();
        }
    }
}
