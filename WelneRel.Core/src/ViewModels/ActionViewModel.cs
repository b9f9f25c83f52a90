/*
 * Wraps one action definition together with its mutable ActionState, decides whether the action
 * may run, runs it, and hands timed follow-up work to a queue. Each constructor settles the
 * definition: the restoring one looks it up by the state's recorded original path, borrows it from
 * a registered clone, or builds an empty orphan. Initialize then points every condition,
 * requirement, result and timer part at the parent element. Execute calls GetCannotExecuteReason,
 * validates parameters, talks to the server, debits requirement costs, runs result setters inside
 * a resolver scope and finally calls StartTimer, which publishes a QueueActionMessage. Complete
 * later runs the timer's results, and Cancel refunds costs and tells the queue.
 */
namespace WelneRel.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Extensions;
    using Models;
    using Action = WelneRel.Core.Action;

    /// <summary>
    /// ViewModel for action state.
    /// </summary>
    public class ActionViewModel : BaseViewModel<ActionState>
    {
        /// <summary>
        /// Key under which Complete adds the completion time, typed DateTime, to the queued
        /// parameters so the timer's result setters can read it from the resolver scope.
        /// </summary>
        internal const string DateCompletedParameter = "__DATECOMPLETED__";

        /// <summary>
        /// The wrapped action.
        /// </summary>
        private readonly Action _action;

        /// <summary>
        /// Create an ActionViewModel from an ActionState.
        /// </summary>
        /// <remarks>
        /// This is typically only called on the client.
        /// The game is not fully loaded yet at this point.
        /// This is where state is restored.
        /// </remarks>
        /// <param name="game">Game</param>
        /// <param name="parent">Parent element</param>
        /// <param name="state">State</param>
        /// <param name="path">Path to the action</param>
        public ActionViewModel(GameViewModel game, ElementViewModel parent, ActionState state, string path = null)
            : base(game, parent, state.Id, path)
        {
            // Resolves the definition at the path stored in the state when the action was first
            // built; the first argument is passed as null.
            Action action = this.Game.Resolver.FindAction(null, state.OriginalPath);

            // Only when no definition exists there and this instance lives at a different path
            // than the original, as happens for instances made by Clone, which keep the source's
            // OriginalPath in their copied state.
            if (action == null && this.Path != state.OriginalPath)
            {
                // Is this an instance of a cloned action?
                ActionViewModel clone = this.Game.Resolver.Lookup<ActionViewModel>(state.OriginalPath);

                if (clone != null)
                {
                    // Borrows the definition from the view model registered at the original path;
                    // it goes through Clone below, unlike the second constructor, which keeps the
                    // given Action as is.
                    action = clone._action;
                }
            }

            // Orphan case: an Action carrying only the id, so the view model still works from its
            // state alone; with no Timer every timer branch in this class is skipped.
            if (action == null)
            {
                // Orphan
                this._action = new Action
                {
                    Id = state.Id
                };
            }
            else
            {
                this._action = action.Clone() as Action;
            }

            this.State = state;
        }

        /// <summary>
        /// Create a new ActionViewModel from an Action.
        /// </summary>
        /// <remarks>
        /// This is typically only done when loading content.
        /// </remarks>
        /// <param name="game">Game</param>
        /// <param name="parent">Parent element</param>
        /// <param name="action">Action</param>
        /// <param name="state">The (mutable) action state</param>
        /// <param name="path">Path to the action</param>
        public ActionViewModel(GameViewModel game, ElementViewModel parent, Action action, ActionState state, string path = null)
            : base(game, parent, action.Id, path)
        {
            this._action = action;
            this.State = state;
            // Reading Path evaluates it once as the constructor's path plus "." plus the id, for
            // example "Shop" and "Buy" give "Shop.Buy"; storing it lets the restoring constructor
            // find this definition again.
            this.State.OriginalPath = this.Path;
        }

        /// <summary>
        /// Initialize action for gameplay.
        /// </summary>
        public override void Initialize()
        {
            // Base initialization runs first, then every part of the definition has its parent set
            // so relative targets and values resolve against the owning element.
            base.Initialize();

            // Inject parent so data can be inherited
            if (this._action.ShouldSerializeRestrictions())
            {
                foreach (Condition condition in this._action.Restrictions)
                {
                    // Conditions get both their own Parent and parents on their target and value,
                    // because Resolver.Evaluate later reads them without any other context.
                    condition.Parent = this.Parent;
                    condition.Target.SetParentIfNeeded(this.Parent);
                    condition.Value.SetParentIfNeeded(this.Parent);
                }
            }

            if (this._action.ShouldSerializeRequirements())
            {
                foreach (Requirement requirement in this._action.Requirements)
                {
                    requirement.Parent = this.Parent;
                    requirement.Target.SetParentIfNeeded(this.Parent);
                    requirement.Value.SetParentIfNeeded(this.Parent);
                }
            }

            // Results, unlike the other parts, are handed the parent without a ShouldSerialize
            // check.
            this._action.Results.SetParentIfNeeded(this.Parent);

            // Timer target, duration and optional results are all resolved later relative to the
            // parent, in GetCannotExecuteReason, StartTimer, Cancel and Complete.
            if (this._action.Timer != null)
            {
                this._action.Timer.Target.SetParentIfNeeded(this.Parent);
                this._action.Timer.Duration.SetParentIfNeeded(this.Parent);

                if (this._action.Timer.ShouldSerializeResults())
                {
                    this._action.Timer.Results.SetParentIfNeeded(this.Parent);
                }
            }
        }

        #region Properties

        /// <summary>
        /// Passes through the definition's flag; unlike IsExternal it is not derived from results
        /// or parameters.
        /// </summary>
        public bool IsExternalOnly
        {
            get
            {
                return this._action.IsExternalOnly;
            }
        }

        /// <summary>
        /// Gets or sets whether the action can be executed or not.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                return this.State.IsEnabled;
            }

            set
            {
                // Only a real change is written and announced, so assigning the same value fires
                // no trigger through OnPropertyChanged.
                if (this.State.IsEnabled != value)
                {
                    this.State.IsEnabled = value;
                    this.OnPropertyChanged("IsEnabled", value);
                }
            }
        }

        public List<Requirement> Requirements
        {
            get
            {
                return this._action.Requirements;
            }
        }

        public List<Condition> Restrictions
        {
            get
            {
                return this._action.Restrictions;
            }
        }

        public List<Setter> Results
        {
            get
            {
                return this._action.Results;
            }
        }

        public Timer Timer
        {
            get
            {
                return this._action.Timer;
            }
        }

        public bool CanExecute
        {
            get
            {
                // Called without parameters, so any check that depends on parameter values is
                // resolved with none.
                return this.GetCannotExecuteReason() == null;
            }
        }

        public bool IsExternal
        {
            get
            {
                // True when any result setter is external, or any parameter has a UniqueId or is
                // an in-app purchase; the ShouldSerialize checks guard against absent lists.
                return (this._action.ShouldSerializeResults() && this._action.Results.Any(s => s.IsExternal))
                    || (this._action.ShouldSerializeParameters() && this._action.Parameters.Any(p => !string.IsNullOrEmpty(p.UniqueId) || p.IsInAppPurchase));
            }
        }

        public Action Action
        {
            get
            {
                return this._action;
            }
        }

        #endregion Properties

        /// <summary>
        /// Gets a descriptive reason for the action not being executable (or null if it can be executed).
        /// </summary>
        /// <param name="parameters">Parameters</param>
        /// <returns>The cannot execute reason (or null)</returns>
        public Reason GetCannotExecuteReason(Dictionary<string, ParameterValue> parameters = null)
        {
            // Checks run in a fixed order and the first failure wins: disabled state, aggregator
            // parent, timer queue, parameters, requirements, then restrictions.
            if (!this.State.IsEnabled)
            {
                return new Reason("Cannot run action " + this.Path + ", it is disabled");
            }

            // Aggregator parents block execution only on clients; the server may still run the
            // action.
            if (this.Parent.IsAggregator && !this.Game.IsRunningOnServer)
            {
                return new Reason("Parent element is an aggregator, cannot run action: " + this.Path);
            }

            if (this._action.Timer != null)
            {
                // A timed action needs a queue at the timer's target, resolved relative to the
                // parent, that can currently accept an entry.
                QueueViewModel queue = this.Game.Resolver.Lookup<QueueViewModel>(this._action.Timer.Target, this.Parent, parameters);

                if (queue == null)
                {
                    return new Reason("Cannot find queue at path: " + this._action.Timer.Target);
                }
                else if (!queue.CanEnqueue)
                {
                    return new Reason("Cannot enqueue into Queue: " + queue.Path, queue.Reason);
                }
            }

            if (this._action.ShouldSerializeParameters())
            {
                foreach (Parameter param in this._action.Parameters)
                {
                    // Every declared parameter must resolve to a target; this check also has a
                    // side effect below.
                    object target = this.Game.Resolver.Lookup(param.Id, this.Parent, parameters);

                    if (target == null)
                    {
                        return new Reason("Cannot run action " + this.Path + " on parameter " + param.Id + ", target not found", param.Reason);
                    }

                    // When a data type is declared and the target is a Property wrapping a
                    // ParameterValue, that value's DataType is overwritten, so this check changes
                    // state even when it passes.
                    if (param.DataType != null)
                    {
                        Property prop = target as Property;

                        if (prop != null)
                        {
                            ParameterValue paramState = prop.Object as ParameterValue;
                            if (paramState != null)
                            {
                                paramState.DataType = param.DataType.Value;
                            }
                        }
                    }
                }
            }

            if (this._action.ShouldSerializeRequirements())
            {
                foreach (Requirement requirement in this._action.Requirements)
                {
                    // Requirement targets are resolved with the given parameters; an unresolved
                    // target fails the check.
                    object lhs = requirement.Lookup(parameters);

                    if (lhs == null)
                    {
                        return new Reason("Cannot run action " + this.Path + " on requirement " + requirement.Target + ", target not found", requirement.Reason);
                    }

                    // The required amount must convert to an integer, otherwise the action cannot
                    // run.
                    int? rhsVal = requirement.Value.ToNullableInt(parameters);

                    if (rhsVal == null)
                    {
                        return new Reason("Cannot run action " + this.Path + " on requirement " + requirement.Target + ", " + requirement.Value + " is not a number", requirement.Reason);
                    }

                    ElementViewModel lhsElement = lhs as ElementViewModel;
                    if (lhsElement != null)
                    {
                        // Elements decide themselves whether they can cover the amount through
                        // CanSpend.
                        if (!lhsElement.CanSpend(rhsVal.Value))
                        {
                            // For a reason whose text is "BuyMoreJuice" the shortfall is stored as
                            // game parameter "_JuiceShortAmount"; needing 50 with a value of 30
                            // stores 20.
                            if (requirement.Reason != null && requirement.Reason.ToString() == "BuyMoreJuice")
                            {
                                this.Game.SetParameter("_JuiceShortAmount", rhsVal - lhsElement.Value.ToInt(parameters));
                            }

                            return new Reason("Cannot run action " + this.Path + " on requirement " + requirement.Target + ", need at least " + lhsElement + " " + rhsVal.Value, requirement.Reason);
                        }

                        // An element requirement is finished here and skips the Property
                        // comparison below.
                        continue;
                    }

                    Property lhsProperty = lhs as Property;
                    if (lhsProperty != null)
                    {
                        // Property requirements compare integers directly: a value of 3 against a
                        // need of 5 fails with a shortfall of 2.
                        int? lhsVal = lhsProperty.Get().ToNullableInt(parameters);

                        if (lhsVal == null)
                        {
                            return new Reason("Cannot run action " + this.Path + " on requirement " + requirement.Target + ", " + lhs + " is not a number", requirement.Reason);
                        }

                        if (lhsVal < rhsVal)
                        {
                            if (requirement.Reason != null && requirement.Reason.ToString() == "BuyMoreJuice")
                            {
                                this.Game.SetParameter("_JuiceShortAmount", rhsVal - lhsVal.Value);
                            }
                            return new Reason("Cannot run action " + this.Path + " on requirement " + requirement.Target + ", need at least " + lhs + " " + lhsVal.Value, requirement.Reason);
                        }
                    }
                }
            }

            if (this._action.ShouldSerializeRestrictions())
            {
                foreach (Condition condition in this._action.Restrictions)
                {
                    // Each restriction is evaluated by the resolver with the same parameters; the
                    // first false one blocks the action.
                    if (!this.Game.Resolver.Evaluate(condition, parameters))
                    {
                        return new Reason("Cannot run action " + this.Path + " due to restriction " + condition, condition.Reason);
                    }
                }
            }

            // Null means every check passed.
            return null;
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="parameters">Optional parameters</param>
        /// <returns>Task</returns>
        public Task<Reason> Execute(Dictionary<string, ParameterValue> parameters = null)
        {
            // Public entry point: a top-level call, not from a setter nor an external event, at
            // depth 0.
            return this.Execute(false, false, parameters, 0);
        }

        /// <summary>
        /// Execute the action.
        /// </summary>
        /// <param name="fromSetter">Action being setter from a setter</param>
        /// <param name="fromExternal">Whether this is a result of an external action like purchase</param>
        /// <param name="parameters">Optional parameters</param>
        /// <param name="depth">Zero-based depth</param>
        /// <returns>Task</returns>
        internal async Task<Reason> Execute(bool fromSetter, bool fromExternal, Dictionary<string, ParameterValue> parameters, int depth)
        {
            // Read by the finally block so analytics report whether the run reached its end.
            bool success = false;

            try
            {
                Reason reason = this.GetCannotExecuteReason(parameters);

                if (reason != null)
                {
                    // Error messages are published only for top-level runs on the client; nested
                    // and server runs just return the reason.
                    if (!fromSetter && !this.Game.IsRunningOnServer)
                    {
                        this.Game.Messenger.Publish(new ErrorMessage { Reason = reason });
                    }

                    return reason;
                }

                // Parameter validation is asynchronous and runs only after the synchronous checks
                // pass.
                reason = await this.Game.ParameterService.Validate(this, parameters);

                if (reason != null)
                {
                    return reason;
                }

                // The "Offline" action is reported before any work, always as successful; every
                // other action is reported in the finally block. Never suppresses reporting,
                // Always forces it, otherwise only top-level runs are reported.
                if (this.Id == "Offline")
                {
                    Tracking tracking = this._action.Tracking;
                    if (tracking != Tracking.Never && (tracking == Tracking.Always || !fromSetter))
                    {
                        this.Game.Analytics.SendAction(this, true);
                    }
                }

                Task<Reason> serverTask = null;

                if (!fromSetter && !fromExternal)
                {
                    // The server call starts here but is not awaited yet, so local work can
                    // proceed alongside it.
                    serverTask = this.Game.Server.Execute(this, parameters);
                }

                // Purchases need to not be double-spent, but can be refunded
                // Disables are informational
                // Ordering is important because the Setters can't be taken back
                if (serverTask != null && this._action.ShouldSerializeParameters())
                {
                    // With an in-app purchase parameter the server result is awaited before any
                    // cost is debited or setter run, so a refused purchase changes nothing
                    // locally.
                    if (this._action.Parameters.Any(p => p.IsInAppPurchase))
                    {
                        Reason inAppPurchaseReason = await serverTask;

                        if (inAppPurchaseReason != null)
                        {
                            // This can happen when in purchase dialog and clicking "Buy More"
                            return inAppPurchaseReason;
                        }
                    }
                }

                if (this._action.ShouldSerializeRequirements())
                {
                    // Costs are debited before results run; computed amounts are calculated with
                    // the parameters first, and only Property targets are subtracted here, not
                    // element targets.
                    foreach (Requirement requirement in this._action.Requirements)
                    {
                        object left = requirement.Lookup(parameters);
                        object right = requirement.Value;

                        ComputedValue val = right as ComputedValue;
                        if (val != null)
                        {
                            right = val.Calculate(parameters);
                        }

                        Property prop = left as Property;
                        if (prop != null)
                        {
                            prop.Subtract(right);
                        }
                    }
                }

                if (this._action.ShouldSerializeResults())
                {
                    if (!fromSetter)
                    {
                        // Only top-level runs open a resolver scope; runs started by setters work
                        // inside their caller's scope, and the finally block closes only the scope
                        // opened here.
                        this.Game.Resolver.BeginScope();
                    }

                    try
                    {
                        foreach (Setter setter in this._action.Results)
                        {
                            // External setters are skipped when this run comes from an external
                            // event, since the server already applied them; otherwise the server
                            // result is awaited first and a failure stops the remaining setters.
                            if (setter.IsExternal)
                            {
                                // Do not re-cascade setters that were already done at server level
                                if (fromExternal)
                                {
                                    continue;
                                }

                                if (serverTask != null)
                                {
                                    reason = await serverTask;

                                    if (reason != null)
                                    {
                                        return reason;
                                    }
                                }
                            }

                            // Setters run one after another in list order, each awaited, with the
                            // depth passed on unchanged.
                            await this.Game.Resolver.Execute(setter, parameters, depth);
                        }
                    }
                    catch (ReasonException ex)
                    {
                        // A ReasonException returns its own reason; any other exception is wrapped
                        // in a new Reason. Both are logged, and published only for top-level
                        // client runs.
                        this.Game.Logger.Important("Error running action {0}: {1}", this.Path, ex);

                        if (!fromSetter && !this.Game.IsRunningOnServer)
                        {
                            this.Game.Messenger.Publish(new ErrorMessage { Reason = ex.Reason });
                        }

                        return ex.Reason;
                    }
                    catch (Exception ex)
                    {
                        this.Game.Logger.Important("Error running action {0}: {1}", this.Path, ex);
                        reason = new Reason(ex);

                        if (!fromSetter && !this.Game.IsRunningOnServer)
                        {
                            this.Game.Messenger.Publish(new ErrorMessage { Reason = reason });
                        }

                        return reason;
                    }
                    finally
                    {
                        if (!fromSetter)
                        {
                            this.Game.Resolver.EndScope();
                        }
                    }
                }

                // The timer is queued only after every result setter succeeded; each early return
                // skips it.
                this.StartTimer(parameters, depth);

                success = true;

                return null;
            }
            finally
            {
                // Runs on every exit, including failures and early returns; a failed run is always
                // reported unless tracking is Never.
                if (this.Id != "Offline")
                {
                    Tracking tracking = this._action.Tracking;
                    if (tracking != Tracking.Never && (tracking == Tracking.Always || !success || !fromSetter))
                    {
                        this.Game.Analytics.SendAction(this, success);
                    }
                }
            }
        }

        /// <summary>
        /// Cancel the current timed implicit action.
        /// </summary>
        public void Cancel()
        {
            // Refunds each requirement except those marked Penalty, resolving targets and computed
            // amounts without parameters.
            if (this._action.ShouldSerializeRequirements())
            {
                foreach (Requirement requirement in this._action.Requirements)
                {
                    if (requirement.CancelAction != CancelAction.Penalty)
                    {
                        object left = requirement.Lookup(null);
                        object right = requirement.Value;

                        ComputedValue val = right as ComputedValue;
                        if (val != null)
                        {
                            right = val.Calculate(null);
                        }

                        Property prop = left as Property;
                        if (prop != null)
                        {
                            prop.Add(right);
                        }
                    }
                }
            }

            // Needs a Timer, because its target is read here without a check; the cancel message
            // goes to the queue's full path.
            this.Game.Messenger.Publish(this.Game.Resolver.GetFullPath(this._action.Timer.Target, this.Parent), new CancelActionMessage { Path = this.Path });
        }

        /// <summary>
        /// Complete a timed implicit action.
        /// </summary>
        /// <param name="state">Queued action state</param>
        /// <param name="completed">Time completed</param>
        /// <param name="depth">Zero-based depth</param>
        /// <returns>Task</returns>
        internal async Task Complete(QueuedActionState state, DateTime completed, int depth)
        {
            // Run timer's results, this is just one way to know when a timed action has completed
            if (this._action.Timer != null && this._action.Timer.ShouldSerializeResults())
            {
                // Timer results run with an extra parameter holding the completion time.
                var parameter = new ParameterState { Id = DateCompletedParameter, DataType = DataType.DateTime, Value = completed };

                Dictionary<string, ParameterState> parameters = state.Parameters;
                if (parameters == null)
                {
                    parameters = new Dictionary<string, ParameterState> { { DateCompletedParameter, parameter } };
                }
                else
                {
                    // The queued state's own dictionary is modified, replacing any earlier entry
                    // under this key.
                    parameters[DateCompletedParameter] = parameter;
                }

                TargetResolver resolver = this.Game.Resolver;
                resolver.BeginScope();
                // The parameters go into a fresh scope as temporary variables, which is why the
                // setters below receive null parameters.
                resolver.AddTemporaryVariables(parameters);

                try
                {
                    foreach (Setter setter in this._action.Timer.Results)
                    {
                        await resolver.Execute(setter, null, depth);
                    }
                }
                catch (Exception ex)
                {
                    // Errors are only logged, so a failing timer result never fails the caller;
                    // the finally block still closes the scope.
                    this.Game.Logger.Important("Error in Action.OnComplete, {0}: {1}", this.Path, ex);
                }
                finally
                {
                    resolver.EndScope();
                }
            }
        }

        private void StartTimer(Dictionary<string, ParameterValue> parameters, int depth)
        {
            // Add queued action
            if (this._action.Timer != null)
            {
                // A duration that does not resolve to a time span means nothing is queued.
                TimeSpan? duration = this._action.Timer.Duration.ToNullableTimeSpan(parameters);

                if (duration != null)
                {
                    // The queued entry is built from this action's state plus the resolved
                    // duration and this view model's path.
                    var state = new QueuedActionState(this.State);
                    state.Duration = duration;
                    state.Path = this.Path;

                    if (this._action.Timer.ShouldSerializeParameters())
                    {
                        state.Parameters = new Dictionary<string, ParameterState>();

                        foreach (Parameter param in this._action.Timer.Parameters)
                        {
                            DataType? dataType = param.DataType;
                            object value = param.Value;

                            ComputedValue val = value as ComputedValue;
                            if (val != null)
                            {
                                // Computed values get the parent so they resolve relatively; they
                                // are calculated now, so the queued value is fixed at queue time.
                                val.Parent = this.Parent;

                                if (dataType == null)
                                {
                                    dataType = val.ConversionType;
                                }

                                value = val.Calculate(null);
                            }

                            string s = value as string;
                            if (s != null)
                            {
                                // Treat like integer if parseable
                                dataType = s.ToNullableInt(null) == null ? DataType.String : DataType.Integer;
                            }
                            else if (dataType == null)
                            {
                                // A non-string value with no declared or computed type is stored
                                // as an Integer.
                                dataType = DataType.Integer;
                            }

                            // Entries are keyed by parameter id, so a repeated id keeps the last
                            // value.
                            state.Parameters[param.Id] = new ParameterState { Id = param.Id, DataType = dataType.Value, Value = value };
                        }
                    }

                    // Publishes to the queue's full path, carrying the depth so nested execution
                    // can continue at the same level.
                    this.Game.Messenger.Publish(this.Game.Resolver.GetFullPath(this._action.Timer.Target, this.Parent), new QueueActionMessage { Action = state, Depth = depth });
                }
            }
        }

        public override object Clone(ElementViewModel parent, string id)
        {
            // The copied state keeps the source's OriginalPath, which lets the restoring
            // constructor borrow the source's definition through its clone branch.
            var state = this.State.Clone() as ActionState;

            // With no id given, the source id gets "-" plus a fresh clone id appended, for example
            // "Buy" becomes "Buy-" followed by that number.
            if (string.IsNullOrEmpty(id))
            {
                // Make unique
                state.Id += "-" + this.Game.GetCloneId();
            }
            else
            {
                state.Id = id;
            }

            // The new instance's path is the new parent's path plus "." plus the new id.
            return new ActionViewModel(this.Game, parent, state, parent.Path);
        }

        public void Update(Change change)
        {
            // A Delete change removes the action from its parent and ignores any values.
            if (change.Type == ChangeType.Delete)
            {
                this.Delete();

                return;
            }

            if (change.Values != null)
            {
                foreach (Change field in change.Values)
                {
                    switch (field.Id)
                    {
                        // IsEnabled is the only field applied; unlike the property setter it
                        // announces a change even when the value is the same, and other field ids
                        // are ignored.
                        case "IsEnabled":
                            this.State.IsEnabled = field.Value.ToBool(null);
                            this.OnPropertyChanged("IsEnabled", this.State.IsEnabled);
                            break;
                    }
                }
            }
        }

        public override void Dispose()
        {
            // Disposes each owned restriction, requirement, result and the timer before the base
            // class unregisters the view model and publishes its deletion.
            if (this._action.ShouldSerializeRestrictions())
            {
                foreach (Condition condition in this._action.Restrictions)
                {
                    condition.Dispose();
                }
            }

            if (this._action.ShouldSerializeRequirements())
            {
                foreach (Requirement requirement in this._action.Requirements)
                {
                    requirement.Dispose();
                }
            }

            if (this._action.ShouldSerializeResults())
            {
                foreach (Setter setter in this._action.Results)
                {
                    setter.Dispose();
                }
            }

            if (this._action.Timer != null)
            {
                this._action.Timer.Dispose();
            }

            base.Dispose();
        }

        public override string ToString()
        {
            // Disposed actions are labelled DELETED so stale references are easy to spot in logs.
            if (this.IsDisposed)
            {
                return "{DELETED Action " + this.Path + "}";
            }

            return "{Action " + this.Path + "}";
        }
    }
}
