/*
 * An offline IServer that does no server work. It reports itself offline, runs no action, keeps no
 * last-action time and completes every task at once. It still builds a GameClient from the given
 * logger, so Client can be used.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
    public class DefaultServer : IServer
    {
        private readonly GameClient _client;

        public DefaultServer(Logger logger)
        {
            _client = new GameClient(logger);
        }

        public bool IsFaulted { get; set; }
        public bool IsOffline => true;
        public GameClient Client => _client;

        public DateTime? LastAction
        {
            get
            {
                return null;
            }

            set
            {
            }
        }

        public void Initialize(GameViewModel gameViewModel)
        {
        }

        public Task<Reason> Execute(ActionViewModel action, Dictionary<string, ParameterValue> parameters)
        {
            // Completes at once with default(Reason) for every action, whatever the parameters.
            return Task.FromResult(default(Reason));
        }

        public Task WaitForPendingRequests(CancellationToken token = default(CancellationToken))
        {
            return Task.FromResult(true);
        }
    }
}
