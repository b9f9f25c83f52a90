using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelneRel.Core.Models;

namespace WelneRel.Core.ViewModels
{
    /// <summary>
    /// Links the shared aggregator instances (crews, rankings, chats) the player belongs to with
    /// the elements that show them. An element with an AggegratorId holds an instance id as its
    /// value, and the AggegratorId names the aggregator element. The server answers an action with
    /// the changes of the instances it touched, keyed by instance id; each is applied to the
    /// linked aggregator element.
    /// </summary>
    public class ExternalViewModel : IDisposable
    {
        private readonly GameViewModel _gameViewModel;
        private readonly object _lock = new object();
        private Dictionary<string, ElementViewModel> _aggregators = new Dictionary<string, ElementViewModel>();

        public ExternalViewModel(GameViewModel gameViewModel)
        {
            _gameViewModel = gameViewModel;
        }

        public Task Login()
        {
            return Start();
        }

        /// <summary>
        /// Links every instance found in the current game.
        /// </summary>
        public Task Start()
        {
            Refresh();
            return Task.FromResult(true);
        }

        /// <summary>
        /// Nothing is held open between actions, as changes come with the server's answers, so
        /// there is nothing to close.
        /// </summary>
        public Task Stop()
        {
            return Task.FromResult(true);
        }

        public void Clear()
        {
            lock (_lock)
                _aggregators = new Dictionary<string, ElementViewModel>();
        }

        public void Dispose()
        {
            Clear();
        }

        private void Refresh()
        {
            if (_gameViewModel.RootElement == null)
                return;

            var aggregators = new Dictionary<string, ElementViewModel>();
            _gameViewModel.Resolver.EnumerateAggregators((target, element) => aggregators[(string)element.Value] = target);
            lock (_lock)
                _aggregators = aggregators;
        }

        /// <summary>
        /// Called when the instance id held by an element with an AggegratorId changes: the old
        /// instance is unlinked and the new one linked.
        /// </summary>
        public void Update(ElementViewModel element)
        {
            var target = _gameViewModel.Resolver.Lookup<ElementViewModel>(element.State.AggegratorId);
            var previous = element.PreviousValue as string;
            var id = element.Value as string;
            lock (_lock)
            {
                ElementViewModel linked;
                if (previous != null && _aggregators.TryGetValue(previous, out linked) && linked == target)
                    _aggregators.Remove(previous);
                if (target != null && !string.IsNullOrEmpty(id))
                    _aggregators[id] = target;
            }
        }

        /// <summary>
        /// Changes of instances that are not linked are dropped, after one relink in case the
        /// links are stale (the state was replaced since).
        /// </summary>
        public void Update(Dictionary<string, Change> aggregatorChanges)
        {
            if (aggregatorChanges == null)
                return;

            foreach (var item in aggregatorChanges)
            {
                var target = Find(item.Key);
                if (target == null)
                {
                    Refresh();
                    target = Find(item.Key);
                }
                if (target == null)
                    continue;

                lock (_gameViewModel.GameLock)
                    target.Update(item.Value);
            }
        }

        private ElementViewModel Find(string id)
        {
            ElementViewModel target;
            lock (_lock)
                _aggregators.TryGetValue(id, out target);
            return target;
        }
    }
}
