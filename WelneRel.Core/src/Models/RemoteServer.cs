/*
 * Sends game actions to a remote server one at a time and feeds the results back into the game
 * view model. Initialize must run before Execute. Execute snapshots parameters, game time and
 * random state, then takes a single-slot semaphore, which it shares with WaitForPendingRequests,
 * so requests never overlap. Any exception while holding the semaphore marks the server faulted,
 * after which requests are skipped. Errors are published through the messenger and returned as a
 * Reason.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Linq;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
    public class RemoteServer : IServer
    {
        private readonly GameClient _client;
        private GameViewModel _gameViewModel;
        /// <summary>
        /// Held for the whole of each request, so at most one request is in flight at a time.
        /// </summary>
        readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);

        public DateTime? LastAction { get; set; }

        public bool IsFaulted { get; set; }

        public bool IsOffline => false;

        public GameClient Client { get { return _client; } }

        public RemoteServer(Logger logger)
        {
            _client = new GameClient(logger);
        }

        public RemoteServer(GameClient client)
        {
            _client = client;
        }

        public void Initialize(GameViewModel gameViewModel)
        {
            _gameViewModel = gameViewModel;
            LastAction = DateTime.UtcNow;
        }

        public async Task WaitForPendingRequests(CancellationToken token = default(CancellationToken))
        {
            // Acquiring and at once releasing the semaphore returns only after any request already
            // holding it has finished.
            await _lock.WaitAsync(token);
            _lock.Release();
        }

        public async Task<Reason> Execute(ActionViewModel action, Dictionary<string, ParameterValue> parameters)
        {
            // Without both credentials nothing is sent and null is returned, the same result as a
            // request skipped while faulted.
            if (string.IsNullOrEmpty(_client.Username) || string.IsNullOrEmpty(_client.Password))
            {
                return null;
            }

            try
            {
                if (parameters == null)
                {
                    parameters = _gameViewModel.Parameters;
                }

                // Values are cloned up front so later changes to the game's parameters, made while
                // this call waits for the semaphore, cannot alter what is sent.
                var cloned = new Dictionary<string, ParameterValue>(parameters.Count);
                foreach (var item in parameters)
                {
                    cloned[item.Key] = item.Value.Clone();
                }

                // Time and random state are read before waiting on the semaphore, so they reflect
                // the moment Execute was called rather than when the request goes out.
                var time = _gameViewModel.Time;
                var randomState = _gameViewModel.State.RandomState;

                await _lock.WaitAsync().ConfigureAwait(false);
                try
                {
                    if(IsFaulted)
                    {
                        _gameViewModel.Logger.Important("Server Error: IsFaulted=True skipping request");
                        return null;
                    }

                    if(action.Id == "Offline")
                    {
                        _gameViewModel.Analytics.EndSession();
                    }
                    else
                    {
                        _gameViewModel.Analytics.UpdateSession();
                    }

                    var request = new ActionRequest
                    {
                        Path = action.Path,
                        Parameters = cloned,
                        Time = time,
                        RandomState = randomState,
                        Events = _gameViewModel.Analytics.DequeueAll(),
                    };

                    // so the server has the device information in case of a crash.
                    if(request.Events != null)
                    {
                        if(request.Events.Any(e => e.Type == AnalyticsEventType.Crash))
                        {
                            request.Device = _gameViewModel.Analytics.Device;
                        }
                    }

                    return await MakeRequest(request);
                }
                catch
                {
                    // Any failure inside the locked section, including one thrown by MakeRequest,
                    // sets IsFaulted, and later calls return null until something clears it.
                    IsFaulted = true;
                    throw;
                }
                finally
                {
                    _lock.Release();
                }
            }
            catch(Exception ex)
            {
                var reason = new Reason(ex);
                _gameViewModel.Messenger.Publish(new ErrorMessage {  Reason = reason});
                return reason;
            }
        }

        protected virtual async Task<Reason> MakeRequest(ActionRequest request)
        {
            var result = await _client.RunAction(request);

            if(result.Success)
            {
                _gameViewModel.External.Update(result.AggregatorChanges);
                _gameViewModel.Messenger.Publish(new ApiMessage { Name = "RunAction", Id = request.Path });
            }
            else
            {
                // Failures of this one path are still returned to the caller but are not published
                // as an ErrorMessage.
                if (request.Path != "NBALife.Game.Friends.FriendLogic.MatchFriends")
                {

                    _gameViewModel.Messenger.Publish(new ErrorMessage { Reason = result.Reason ?? new Reason { Message = "Unknown Error" } });
                }
            }

            // Updated after both success and failure, but not when RunAction throws.
            LastAction = DateTime.UtcNow;

            return result.Reason;
        }
    }
}
