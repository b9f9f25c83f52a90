/*
 * Keeps a timed queue of actions for one game element, mirroring the persisted QueueState list in
 * an observable collection that is changed only through AddToQueue and RemoveFromQueue so both
 * stay in step. Initialize subscribes to game-wide update ticks and, when the state has an Id, to
 * queue and cancel messages addressed to this element's Path; Dispose releases those
 * subscriptions. Queue messages add actions according to the apply type and limit, ticks run
 * Update to complete actions whose end has passed, and both paths reschedule local notifications
 * through SetupNotifications. In a Line queue only the head counts down and each next action
 * starts when the one before it ends; in other queue types every action is started when enqueued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;

namespace WelneRel.Core.ViewModels
{
    public class QueueViewModel : ElementViewModel
    {
        /// <summary>
        /// Subtracted from each notification delay when the notification type is NearCompletion, so
        /// the alert fires fifteen minutes before the action's end.
        /// </summary>
        public static readonly TimeSpan NearCompletion = TimeSpan.FromMinutes(15);
        private readonly ILocalNotifications _notifications = ServiceContainer.Resolve<ILocalNotifications>();
        /// <summary>
        /// Taken only by Update, so its passes over the queue list run one at a time.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Cached result of UpdateIsRunning; changes raise IsRunning notifications.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// Subscription tokens from Initialize, handed back to the messenger and cleared in
        /// Dispose.
        /// </summary>
        private object _updateHandle;
        private object _queueHandle;
        private object _cancelHandle;
        private QueueState _state;
        /// <summary>
        /// Observable copy of _state.Queue for binding; both lists hold the same action objects and
        /// must be changed together.
        /// </summary>
        public readonly SafeObservableCollection<QueuedActionState> Queue;

        /// <summary>
        /// Builds from saved state; the observable list is seeded from the state list when there is
        /// one, and IsRunning is set from it.
        /// </summary>
        public QueueViewModel(GameViewModel game, ElementViewModel parent, QueueState state, string path = null)
            : base(game, parent, state, path)
        {
            _state = (QueueState)State;
            
            if (_state.Queue == null)
            {
                Queue = new SafeObservableCollection<QueuedActionState>();
            }
            else
            {
                Queue = new SafeObservableCollection<QueuedActionState>(_state.Queue);
            }

            UpdateIsRunning();
        }

        /// <summary>
        /// Builds from a Queue definition, with or without saved state; a state with no
        /// OriginalPath records this element's current Path there.
        /// </summary>
        public QueueViewModel(GameViewModel game, ElementViewModel parent, Queue queue, QueueState state = null, string path = null)
            : base(game, parent, queue, state, path)
        {
            _state = (QueueState)State;

            if (String.IsNullOrEmpty(_state.OriginalPath))
            {
                _state.OriginalPath = Path;
            }

            if (_state.Queue == null)
            {
                Queue = new SafeObservableCollection<QueuedActionState>();
            }
            else
            {
                Queue = new SafeObservableCollection<QueuedActionState>(_state.Queue);
            }

            UpdateIsRunning();
        }

        protected override ElementState CreateState(Element element)
        {
            return new QueueState((Queue)element);
        }

        /// <summary>
        /// Readonly queues stay passive, with no ticks and no messages; queue and cancel messages
        /// are subscribed only when the state has an Id, scoped to this Path.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            if (IsReadonly)
            {
                return;
            }

            _updateHandle = Game.Messenger.Subscribe<UpdateMessage>(m =>
            {
                // Ticks always run Update at depth 0.
                Update(m.Time, 0);
            });

            if (!String.IsNullOrEmpty(State.Id))
            {
                _queueHandle = Game.Messenger.Subscribe<QueueActionMessage>(Path, OnQueueMessage);
                _cancelHandle = Game.Messenger.Subscribe<CancelActionMessage>(Path, OnCancelMessage);
            }
        }

        /// <summary>
        /// Each enqueued action gets a fresh InstanceId from the game, which SetupNotifications and
        /// OnCancelMessage join to the action Id to name its notification.
        /// </summary>
        private void AddToQueue(QueuedActionState action)
        {
            action.InstanceId = Game.GetActionId();

            // One that takes the place of an evicted head starts now, not at the start of time.
            if (_state.Queue.Count == 0 && action.StartTime == null)
                action.StartTime = Game.Time;
            _state.Queue.Add(action);
            Queue.Add(action);

            UpdateIsRunning();
        }

        private void RemoveFromQueue(QueuedActionState action)
        {
            _state.Queue.Remove(action);
            Queue.Remove(action);

            UpdateIsRunning();
        }

        /// <summary>
        /// Time left on the head action only; zero for an empty or missing queue.
        /// </summary>
        public TimeSpan TimeRemaining
        {
            get
            {
                if (_state == null || _state.Queue == null || _state.Queue.Count == 0)
                {
                    return TimeSpan.Zero;
                }

                return _state.Queue.First().GetTimeRemaining(Game.Time);
            }
        }

        /// <summary>
        /// A Line sums the remaining time of every action, since they run one after another; other
        /// types return only the head's time. For example, a Line with 5 and 10 minutes left gives
        /// 15 minutes, any other type gives 5.
        /// </summary>
        public TimeSpan TotalTimeRemaining
        {
            get
            {
                if (_state == null || _state.Queue == null || _state.Queue.Count == 0)
                {
                    return TimeSpan.Zero;
                }

                var type = _state.Type;

                if (type == QueueType.Line)
                {
                    return _state.Queue.Aggregate(TimeSpan.Zero, (sum, a) => sum + a.GetTimeRemaining(Game.Time));
                }
                else
                {
                    return _state.Queue.First().GetTimeRemaining(Game.Time);
                }
            }
        }

        /// <summary>
        /// Changing it re-evaluates IsRunning; while false, Update stretches ModifiedTime instead
        /// of completing actions.
        /// </summary>
        public bool IsEnabled
        {
            get { return _state.IsEnabled; }
            set
            {
                if (_state.IsEnabled != value)
                {
                    _state.IsEnabled = value;
                    OnPropertyChanged("IsEnabled", value);
                    UpdateIsRunning();
                }
            }
        }

        public bool IsRunning
        {
            get { return _isRunning; }
            set
            {
                if (_isRunning != value)
                {
                    _isRunning = value;
                    OnPropertyChanged("IsRunning", value);
                }
            }
        }

        /// <summary>
        /// Running means enabled with at least one queued action.
        /// </summary>
        private void UpdateIsRunning()
        {
            IsRunning = _state.IsEnabled && _state.Queue != null && _state.Queue.Count > 0;
        }

        public double PercentComplete
        {
            get
            {
                if (_state.Queue == null || _state.Queue.Count == 0)
                {
                    return 0;
                }

                return _state.Queue.First().GetPercentComplete(Game.Time);
            }
        }

        public int Limit
        {
            get { return _state.Limit; }
            set
            {
                if (_state.Limit != value)
                {
                    _state.Limit = value;
                    OnPropertyChanged("Limit", value);
                }
            }
        }

        /// <summary>
        /// Replace and Add always accept, since a full queue evicts its last action; Restrict
        /// accepts only while the count is below Limit, so a Limit of 0 refuses everything.
        /// Readonly queues and any other apply type refuse.
        /// </summary>
        public bool CanEnqueue
        {
            get
            {
                if (IsReadonly)
                {
                    return false;
                }

                switch (_state.ApplyType)
                {
                    case ApplyType.Replace:
                    case ApplyType.Add:
                        return true;
                    case ApplyType.Restrict:
                        return (_state.Queue == null ? 0 : _state.Queue.Count) < _state.Limit;
                    default:
                        return false;
                }
            }
        }

        public string Reason
        {
            get
            {
                return _state.Reason;
            }
        }

        /// <summary>
        /// Changing it reschedules notifications through SetupNotifications.
        /// </summary>
        public bool NotificationsEnabled
        {
            get { return _state.NotificationsEnabled; }
            set
            {
                if (_state.NotificationsEnabled != value)
                {
                    _state.NotificationsEnabled = value;
                    OnPropertyChanged("NotificationsEnabled", value);
                    SetupNotifications();
                }
            }
        }

        /// <summary>
        /// Restarts the head action now with the given duration, dropping earlier adjustments, then
        /// runs Update so a zero duration on an enabled queue completes it at once. Nothing happens
        /// for a null time or when ShouldSerializeQueue is false.
        /// </summary>
        public void SetTime(TimeSpan? time)
        {
            if (_state.ShouldSerializeQueue() && time.HasValue)
            {
                var active = _state.Queue[0];
                active.ModifiedTime = null;
                active.StartTime = Game.Time;
                active.Duration = time.Value;

                SetupNotifications();
                Update(Game.Time, 0);
            }
        }

        /// <summary>
        /// Shortens the head by lowering its ModifiedTime, which starts from zero when unset;
        /// subtracting 5 minutes from unset gives -5 minutes and moves its end 5 minutes earlier.
        /// Update then completes it if that end has passed.
        /// </summary>
        public void SubtractTime(TimeSpan? time)
        {
            if (_state.ShouldSerializeQueue() && time.HasValue)
            {
                var action = _state.Queue[0];

                if (!action.ModifiedTime.HasValue)
                {
                    action.ModifiedTime = TimeSpan.Zero;
                }

                action.ModifiedTime -= time;
                SetupNotifications();
                Update(Game.Time, 0);
            }
        }

        /// <summary>
        /// Counterpart of SubtractTime that raises ModifiedTime, pushing the head's end later.
        /// </summary>
        public void AddTime(TimeSpan? time)
        {
            if (_state.ShouldSerializeQueue() && time.HasValue)
            {
                var action = _state.Queue[0];

                if (!action.ModifiedTime.HasValue)
                {
                    action.ModifiedTime = TimeSpan.Zero;
                }

                action.ModifiedTime += time;
                SetupNotifications();
                Update(Game.Time, 0);
            }
        }

        /// <summary>
        /// Removes the first action whose Path matches the message and deletes its notification. In
        /// a Line, cancelling the head restarts the new head now, because its start was tied to the
        /// removed one.
        /// </summary>
        private void OnCancelMessage(CancelActionMessage message)
        {
            if (_state.Queue == null)
            {
                return;
            }

            var remove = _state.Queue.FirstOrDefault(a => a.Path == message.Path);

            if (remove != null)
            {
                // Read before removal, while the index still reflects the old position.
                var wasHead = _state.Queue.IndexOf(remove) == 0;
                RemoveFromQueue(remove);
                _notifications.Delete(_state.Id, remove.Id + "-" + remove.InstanceId);

                if (_state.Type == QueueType.Line && wasHead && _state.Queue.Count > 0)
                {
                    _state.Queue[0].StartTime = Game.Time;
                }

                SetupNotifications();
            }
        }

        /// <summary>
        /// Non-Line queues, and an empty Line, start the action now; a Line with items keeps the
        /// StartTime as sent, and Update assigns it when the action reaches the head.
        /// </summary>
        private void OnQueueMessage(QueueActionMessage message)
        {
            if (!CanEnqueue)
            {
                return;
            }

            if (_state.Queue == null)
            {
                _state.Queue = new List<QueuedActionState>(1);
            }

            if (_state.Type != QueueType.Line || _state.Queue.Count == 0)
            {
                message.Action.StartTime = Game.Time;
            }

            switch (_state.ApplyType)
            {
                case ApplyType.Replace:
                    // With Limit 0 this branch never runs, so Replace and Add are unlimited; when
                    // full, the last action is completed now and removed to make room.
                    if (_state.Queue.Count >= _state.Limit && _state.Limit > 0)
                    {
                        var completed = message.Action.StartTime;
                        var dequeue = _state.Queue.Last();
                        SendComplete(dequeue, Game.Time, message.Depth + 1);
                        RemoveFromQueue(dequeue);
                        message.Action.StartTime = completed;
                    }
                    AddToQueue(message.Action);
                    break;
                // Like Replace, but the evicted action's remaining time is added to the new
                // action's duration; evicting one with 4 minutes left onto a 10-minute action
                // gives 14 minutes.
                case ApplyType.Add:
                    if (_state.Queue.Count >= _state.Limit && _state.Limit > 0)
                    {
                        var dequeue = _state.Queue.Last();
                        var completed = message.Action.StartTime;
                        SendComplete(dequeue, Game.Time, message.Depth + 1);
                        RemoveFromQueue(dequeue);
                        message.Action.StartTime = completed;
                        message.Action.Duration += dequeue.GetTimeRemaining(Game.Time);
                    }
                    AddToQueue(message.Action);
                    break;
                case ApplyType.Restrict:
                    // CanEnqueue has already ensured there is room.
                    AddToQueue(message.Action);
                    break;
            }

            SetupNotifications();
            OnPropertyChanged("Queue", _state.Queue);
            // Depth is raised by one and passed to any completions this triggers, so an action
            // with no time left completes right away.
            Update(Game.Time, message.Depth + 1);
        }

        /// <summary>
        /// Schedules or deletes one local notification per queued action, keyed by the state Id and
        /// the action's Id-InstanceId. An action's end is its StartTime, or the projected start
        /// when it has none, plus Duration and ModifiedTime; only a positive delay is scheduled,
        /// otherwise the notification is deleted. Example: in a Line at time T with a head started
        /// at T lasting 10 minutes and an unstarted 20-minute action, the second fires at T+30, or
        /// T+15 with NearCompletion.
        /// </summary>
        private void SetupNotifications()
        {
            if (_state.ShouldSerializeQueue() && _state.NotificationType != NotificationType.Never)
            {
                var queueStartNext = Game.Time;
                for (int i = 0; i < _state.Queue.Count; i++)
                {
                    var action = _state.Queue[i];
                    var instanceId = action.Id + "-" + action.InstanceId;

                    // When NotificationsDisabled is set, every action's notification is deleted
                    // instead.
                    if (_state.NotificationsDisabled)
                    {
                        _notifications.Delete(_state.Id, instanceId);
                    }
                    else
                    {
                        TimeSpan remaining;

                        var end = (action.StartTime ?? queueStartNext) + action.Duration.GetValueOrDefault() + action.ModifiedTime.GetValueOrDefault();
                        remaining = end - Game.Time;

                        if (_state.NotificationType == NotificationType.NearCompletion)
                        {
                            remaining -= NearCompletion;
                        }

                        if (remaining > TimeSpan.Zero)
                        {
                            _notifications.Queue(_state.Id, instanceId, remaining);
                        }
                        else
                        {
                            _notifications.Delete(_state.Id, instanceId);
                        }

                        if (_state.Type == QueueType.Line)
                        {
                            // The next action in a line is taken to start when this action is
                            // expected to finish.
                            queueStartNext = end;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Looks up the action definition by path and lets it complete the action at the given time
        /// and depth; a missing definition is only logged. Being async void, callers carry on
        /// without waiting for the completion.
        /// </summary>
        private async void SendComplete(QueuedActionState action, DateTime completed, int depth)
        {
            var definition = Game.Resolver.Lookup<ActionViewModel>(action.Path);

            if (definition != null)
            {
                await definition.Complete(action, completed, depth);
            }
            else Game.Logger.Important("Could not complete Action at path {0}, it was not found!", action.Path);
        }

        /// <summary>
        /// When enabled, actions whose end has passed are removed and completed at their end time,
        /// not the tick time; i stays put after a removal because the next action shifts into slot
        /// i. A Line stops at its first unfinished action, and each completion starts the next at
        /// the finished one's end, so a long gap completes several in order. Example: a 5-minute
        /// and a 3-minute Line started at T, ticked at T+10, completes them at T+5 and T+8.
        /// </summary>
        private void Update(DateTime time, int depth)
        {
            lock (_lock)
            {
                if (_state.ShouldSerializeQueue())
                {
                    int i = 0;
                    while (i < _state.Queue.Count)
                    {
                        var action = _state.Queue[i];

                        if (_state.IsEnabled)
                        {
                            var end = action.StartTime.GetValueOrDefault() + action.Duration.GetValueOrDefault() + action.ModifiedTime.GetValueOrDefault();

                            if (time >= end)
                            {
                                RemoveFromQueue(action);
                                SendComplete(action, end, depth);

                                if (_state.Type == QueueType.Line && i < _state.Queue.Count)
                                {
                                    // time - (time - end) equals end, so the next action starts
                                    // exactly when the previous one finished.
                                    _state.Queue[i].StartTime = time - (time - end);
                                }
                            }
                            else
                            {
                                if (_state.Type == QueueType.Line)
                                {
                                    // Set here because the break skips the LastUpdated write at
                                    // the end of the loop.
                                    action.LastUpdated = time;
                                    break;
                                }
                                else i++;
                            }
                        }
                        else
                        {
                            // While disabled, each tick's elapsed time is added to ModifiedTime of
                            // started actions. This pushes the end back by however long the queue
                            // was paused.
                            if (action.LastUpdated != null && action.StartTime != null)
                            {
                                if (action.ModifiedTime == null)
                                {
                                    action.ModifiedTime = time - action.LastUpdated;
                                }
                                else
                                {
                                    action.ModifiedTime = action.ModifiedTime.Value + (time - action.LastUpdated);
                                }
                            }
                            i++;
                        }

                        // Recorded on every pass so the next disabled tick adds only the time
                        // since this one.
                        action.LastUpdated = time;
                    }

                    // Raised after every pass, enabled or not, so bound countdowns refresh each
                    // tick.
                    OnPropertyChanged("TimeRemaining");
                    OnPropertyChanged("TotalTimeRemaining");
                    OnPropertyChanged("PercentComplete");
                }
            }
        }

        /// <summary>
        /// With no id the clone gets the original Id plus a game clone suffix, otherwise the given
        /// id. It is placed under the parent's Path, has _shouldRunTriggers set, and is announced
        /// with a CloneMessage on this queue's Path.
        /// </summary>
        public override object Clone(ElementViewModel parent, string id)
        {
            var state = State.Clone() as QueueState;

            if (String.IsNullOrEmpty(id))
            {
                state.Id += "-" + Game.GetCloneId();
            }
            else
            {
                state.Id = id;
            }

            var clone = new QueueViewModel(Game, parent, state, parent.Path);
            clone._shouldRunTriggers = true;

            Game.Messenger.Publish(Path, new CloneMessage { Element = clone });
            return clone;
        }

        /// <summary>
        /// A Delete change deletes the element and applies nothing else; otherwise base values go
        /// first, then Limit and NotificationsEnabled entries go through their setters, so the
        /// latter also reschedules notifications.
        /// </summary>
        public override void Update(Change change)
        {
            if (change.Type == ChangeType.Delete)
            {
                Delete();
                return;
            }

            base.Update(change);

            if (change.Values != null)
            {
                foreach (var ch in change.Values)
                {
                    switch (ch.Id)
                    {
                        case "Limit": Limit = ch.Value.ToInt(); break;
                        case "NotificationsEnabled": NotificationsEnabled = ch.Value.ToBool(); break;
                    }
                }
            }
        }

        /// <summary>
        /// The observable list still holds the previous state's actions, so it is rebuilt from the
        /// new state before listeners are told that the timing values may have changed.
        /// </summary>
        public override void UpdateState(ElementState state)
        {
            base.UpdateState(state);
            _state = (QueueState)State;

            if (Queue.Count > 0)
            {
                Queue.Clear();
            }

            if (_state.ShouldSerializeQueue())
            {
                foreach (var s in _state.Queue)
                {
                    Queue.Add(s);
                }
            }

            UpdateIsRunning();
            OnPropertyChanged("TimeRemaining");
            OnPropertyChanged("TotalTimeRemaining");
            OnPropertyChanged("PercentComplete");
        }

        /// <summary>
        /// If notifications were enabled, the flag is cleared and SetupNotifications runs once more
        /// before the Initialize subscriptions are released; handles are nulled so a repeat call
        /// skips them.
        /// </summary>
        public override void Dispose()
        {
            if (_state.NotificationsEnabled)
            {
                _state.NotificationsEnabled = false;
                SetupNotifications();
            }

            if (_updateHandle != null)
            {
                Game.Messenger.Unsubscribe(_updateHandle);
                _updateHandle = null;
            }

            if (_queueHandle != null)
            {
                Game.Messenger.Unsubscribe(_queueHandle);
                _queueHandle = null;
            }

            if (_cancelHandle != null)
            {
                Game.Messenger.Unsubscribe(_cancelHandle);
                _cancelHandle = null;
            }

            base.Dispose();
        }

        public override string ToString()
        {
            if (IsDisposed)
            {
                return "{DELETED Queue " + Path + "}";
            }
            else return "{Queue " + Path + "}";
        }
    }
}
