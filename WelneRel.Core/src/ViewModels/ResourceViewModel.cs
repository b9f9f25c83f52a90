/*
 * Tracks an integer resource that fills or drains over time. Every write to Value is clamped to
 * zero and Max and recomputes TimeRemaining. Initialize subscribes to update ticks; on each,
 * Update turns the time since LastAccumulated into whole units at OutputRate per OutputDuration,
 * moves Value by them in the NaturalDirection, and advances LastAccumulated by just the time those
 * units cover, so fractions carry into later ticks. Dispose releases the subscription.
 */
using System;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;

namespace WelneRel.Core.ViewModels
{
    public class ResourceViewModel : ElementViewModel
    {
        /// <summary>
        /// Set only through TimeRemaining, so each change raises a notification.
        /// </summary>
        private TimeSpan _timeRemaining;
        private object _handle;
        private ResourceState _state;

        public ResourceViewModel(GameViewModel game, ElementViewModel parent, ResourceState state, string path = null)
            : base(game, parent, state, path)
        {
            _state = state;
        }

        /// <summary>
        /// Without saved state, accumulation is counted from the current game time.
        /// </summary>
        public ResourceViewModel(GameViewModel game, ElementViewModel parent, Resource resource, ResourceState state = null, string path = null)
            : base(game, parent, resource, state, path)
        {
            // when state loaded, it should be set in the base
            if (state == null && resource.Value != null)
            {
                State.Value = resource.Value.ToInt();
            }

            _state = (ResourceState)State;

            if (state == null)
            {
                _state.LastAccumulated = game.Time;
            }
            
        }

        protected override ElementState CreateState(Element element)
        {
            return new ResourceState((Resource)element);
        }

        public override void Initialize()
        {
            base.Initialize();

            if (!IsReadonly)
            {
                _handle = Game.Messenger.Subscribe<UpdateMessage>(m =>
                {
                    Update(m.Time);
                });
            }
        }

        /// <summary>
        /// Negative values store 0 and values above Max store Max, otherwise the value is stored as
        /// given; with Max 50, setting 70 stores 50.
        /// </summary>
        public override object Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                var valInt = value.ToInt();

                if (valInt < 0)
                {
                    base.Value = 0;
                }
                else if (_state.Max != null && valInt > _state.Max)
                {
                    base.Value = _state.Max.Value;
                }
                else
                {
                    base.Value = value;
                }

                TimeRemaining = CalculateTimeRemaining(Game.Time);
            }
        }

        public int ValueInt
        {
            get
            {
                return Value.ToInt();
            }
            set
            {
                Value = value;
            }
        }

        /// <summary>
        /// Units gained or lost per OutputDuration; changing it, OutputDuration or OutputMax
        /// recomputes TimeRemaining.
        /// </summary>
        public int? OutputRate
        {
            get
            {
                return _state.OutputRate;
            }
            set
            {
                if (_state.OutputRate != value)
                {
                    _state.OutputRate = value;
                    OnPropertyChanged("OutputRate", value);
                    TimeRemaining = CalculateTimeRemaining(Game.Time);
                }
            }
        }

        public TimeSpan OutputDuration
        {
            get { return _state.OutputDuration; }
            set
            {
                if (_state.OutputDuration != value)
                {
                    _state.OutputDuration = value;
                    OnPropertyChanged("OutputDuration", value);
                    TimeRemaining = CalculateTimeRemaining(Game.Time);
                }
            }
        }

        public int? OutputMax
        {
            get { return _state.OutputMax; }
            set
            {
                if (_state.OutputMax != value)
                {
                    _state.OutputMax = value;
                    OnPropertyChanged("OutputMax", value);
                    TimeRemaining = CalculateTimeRemaining(Game.Time);
                }
            }
        }

        public int? Min
        {
            get { return _state.Min; }
            set
            {
                if (_state.Min != value)
                {
                    _state.Min = value;
                    OnPropertyChanged("Min", value);
                }
            }
        }

        /// <summary>
        /// Lowering Max below the current value pulls Value down through the clamping setter; a
        /// null Max leaves Value alone, since comparing with null is false.
        /// </summary>
        public int? Max
        {
            get { return _state.Max; }
            set
            {
                if (_state.Max != value)
                {
                    _state.Max = value;
                    OnPropertyChanged("Max", value);

                    if (_state.Value.ToInt() > value)
                    {
                        Value = value;
                    }
                }
            }
        }

        public TimeSpan TimeRemaining
        {
            get { return _timeRemaining; }
            set
            {
                if (_timeRemaining != value)
                {
                    _timeRemaining = value;
                    OnPropertyChanged("TimeRemaining", value);
                }
            }
        }

        /// <summary>
        /// A Positive resource cannot spend more than it holds; a Negative one cannot go past Max,
        /// so with 8 held and Max 10, spending 3 is refused. With no direction, or no Max, any
        /// amount passes.
        /// </summary>
        public override bool CanSpend(int amount)
        {
            if (_state.NaturalDirection != null)
            {
                switch (_state.NaturalDirection.Value)
                {
                    case NaturalDirection.Positive:
                        if (amount > ValueInt)
                        {
                            return false;
                        }
                        break;
                    case NaturalDirection.Negative:
                        if (ValueInt + amount > _state.Max)
                        {
                            return false;
                        }
                        break;
                }
            }

            return true;
        }

        /// <summary>
        /// Estimates time until a Positive resource reaches OutputMax or a Negative one reaches
        /// Min, minus time elapsed since LastAccumulated. Zero comes back when any output setting
        /// is missing or zero, or the target is already reached. Example: value 20 toward OutputMax
        /// 50 at 3 per minute gives 10 minutes; with 4 minutes since LastAccumulated, 6 remain.
        /// </summary>
        private TimeSpan CalculateTimeRemaining(DateTime time)
        {
            var value = _state.Value.ToDouble();

            if (_state.OutputMax == null || _state.OutputRate == null || _state.OutputMax == 0 || _state.OutputRate == 0 || _state.OutputDuration == TimeSpan.Zero ||
                _state.NaturalDirection == NaturalDirection.Positive && value == _state.OutputMax ||
                _state.NaturalDirection == NaturalDirection.Negative && value == 0)
            {
                return TimeSpan.Zero;
            }

            double diff;

            if (_state.NaturalDirection == NaturalDirection.Positive)
            {
                diff = _state.OutputMax.GetValueOrDefault() - value;
            }
            else
            {
                diff = value - _state.Min.GetValueOrDefault();
            }

            var total = diff / _state.OutputRate.GetValueOrDefault() * _state.OutputDuration.TotalMilliseconds;
            var lastDiff = time - _state.LastAccumulated.Value;
            total -= lastDiff.TotalMilliseconds;

            // Clamped so an overdue estimate reads as zero.
            if (total < 0)
            {
                total = 0;
            }

            return TimeSpan.FromMilliseconds(total);
        }

        /// <summary>
        /// Whole units earned since LastAccumulated are found by truncation; 90 seconds at 2 per
        /// minute gives 3. With no rate, LastAccumulated just follows the clock so nothing builds
        /// up for later.
        /// </summary>
        private void Update(DateTime time)
        {
            if (_state.OutputRate != null && _state.OutputRate != 0)
            {
                var diffMilliseconds = (time - _state.LastAccumulated.Value).TotalMilliseconds;
                var durationMilliseconds = _state.OutputDuration.TotalMilliseconds;
                var diff = (int)(diffMilliseconds * _state.OutputRate.Value / durationMilliseconds);

                if (diff > 0)
                {
                    bool complete = false;
                    // If the step would pass OutputMax going up or zero going down, it is cut to
                    // what still fits and the step counts as complete.
                    if (_state.OutputMax != null &&
                            (_state.NaturalDirection == NaturalDirection.Positive && ValueInt + diff > _state.OutputMax ||
                                   _state.NaturalDirection == NaturalDirection.Negative && ValueInt - diff < 0))
                    {
                        if (_state.NaturalDirection == NaturalDirection.Positive)
                        {
                            if (_state.OutputMax.Value > ValueInt)
                            {
                                diff = _state.OutputMax.Value - ValueInt;
                            }
                            else
                            {
                                diff = 0;
                            }
                        }
                        else diff = ValueInt;

                        complete = true;
                    }

                    // A partial step advances LastAccumulated by only the time its units cover:
                    // 100 seconds at 2 per minute yields 3 units and advances 90 seconds, keeping
                    // 10 for later. A complete step jumps to now, so no backlog builds while
                    // capped.
                    var diffTime = Math.Abs(diff * durationMilliseconds / _state.OutputRate.Value);

                    if (complete)
                    {
                        _state.LastAccumulated = time;
                    }
                    else
                    {
                        _state.LastAccumulated = _state.LastAccumulated.Value.AddMilliseconds(diffTime);
                    }

                    // ValueInt writes go through the clamping Value setter, which also refreshes
                    // TimeRemaining.
                    if (diff > 0 && _state.NaturalDirection != null)
                    {
                        switch (_state.NaturalDirection.Value)
                        {
                            case NaturalDirection.Positive:
                                ValueInt += diff;
                                break;
                            case NaturalDirection.Negative:
                                ValueInt -= diff;
                                break;
                        }
                    }
                }
                else
                {
                    // Less than one unit so far: only the countdown is refreshed and
                    // LastAccumulated stays put.
                    TimeRemaining = CalculateTimeRemaining(time);
                }
            }
            else
            {
                _state.LastAccumulated = time;
                TimeRemaining = CalculateTimeRemaining(time);
            }
        }

        /// <summary>
        /// Same cloning as for queues: a suffixed or given Id, placed under the parent's Path,
        /// announced with a CloneMessage.
        /// </summary>
        public override object Clone(ElementViewModel parent, string id)
        {
            var state = State.Clone() as ResourceState;

            if (String.IsNullOrEmpty(id))
            {
                state.Id += "-" + Game.GetCloneId();
            }
            else
            {
                state.Id = id;
            }

            var clone = new ResourceViewModel(Game, parent, state, parent.Path);
            clone._shouldRunTriggers = true;

            Game.Messenger.Publish(Path, new CloneMessage { Element = clone });
            return clone;
        }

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
                        // Entries parse as nullable ints; a Max change may clamp Value.
                        case "Min": Min = ch.Value.ToNullableInt(); break;
                        case "Max": Max = ch.Value.ToNullableInt(); break;
                    }
                }
            }
        }

        public override void UpdateState(ElementState state)
        {
            base.UpdateState(state);
            // Rebinds the typed reference after the base swaps State.
            _state = (ResourceState)State;
        }

        /// <summary>
        /// Releases the tick subscription; the handle is nulled so a repeat call skips it.
        /// </summary>
        public override void Dispose()
        {
            if (_handle != null)
            {
                Game.Messenger.Unsubscribe(_handle);
                _handle = null;
            }

            base.Dispose();
        }

        public override string ToString()
        {
            if (IsDisposed)
            {
                return "{DELETED Resource " + Path + "}";
            }
            else return "{Resource " + Path + "}";
        }
    }
}
