/*
 * Runs a trigger's result setters when its restrictions hold, watching the paths those
 * restrictions depend on. StartWatching subscribes once for each distinct resolved path, and a
 * message on any of them calls Run when CanRun holds. Live computed targets can change their path,
 * and OnLiveValueChanged then moves the condition to a new subscription. Enabling through
 * IsEnabled or Update starts watching, disabling stops it, and Dispose stops watching before
 * disposing restrictions and results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelneRel.Core.Models;
using WelneRel.Core.Extensions;

namespace WelneRel.Core.ViewModels
{
	public class TriggerViewModel : BaseViewModel<TriggerState>
	{
		private readonly Trigger _trigger;
		/// <summary>
		/// Maps each resolved path to one messenger subscription and to the conditions that share
		/// it.
		/// </summary>
		private readonly Dictionary<string, Subscription> _subscriptions = new Dictionary<string, Subscription>(0);

		/// <summary>
		/// Builds from saved state. The definition is found by OriginalPath or, when this instance
		/// sits at another path, taken from the live TriggerViewModel at that path. It is cloned so
		/// this instance owns its copy; an empty trigger with the state's id is used when neither
		/// exists.
		/// </summary>
		public TriggerViewModel(GameViewModel game, ElementViewModel parent, TriggerState state, string path = null)
			: base(game, parent, state.Id, path)
		{
			var trigger = Game.Resolver.FindTrigger(null, state.OriginalPath);
			if (trigger == null && Path != state.OriginalPath)
			{
				var triggerVM = Game.Resolver.Lookup<TriggerViewModel>(state.OriginalPath);
				if (triggerVM != null)
				{
					trigger = triggerVM._trigger;
				}
			}
			_trigger = trigger == null ? new Trigger { Id = state.Id } : trigger.Clone() as Trigger;
			State = state;
		}

		public TriggerViewModel(GameViewModel game, ElementViewModel parent, Trigger trigger, TriggerState state, string path = null)
			: base(game, parent, trigger.Id, path)
		{
			_trigger = trigger;
			State = state;
			// Records this path as the origin so instances built from state, such as clones, can
			// find this definition later.
			State.OriginalPath = Path;
		}

		public override void Initialize()
		{
			// Binds restrictions, the conditions inside Or restrictions, and the results to this
			// trigger's parent element before any subscription is made.
			if (_trigger.ShouldSerializeRestrictions())
			{
				foreach (var r in _trigger._restrictions)
				{
					r.Parent = Parent;
					r.Target.SetParentIfNeeded(Parent);
					r.Value.SetParentIfNeeded(Parent);
					var or = r as Or;
					if (or != null)
					{
						foreach (var oc in or._conditions)
						{
							oc.Parent = Parent;
							oc.Target.SetParentIfNeeded(Parent);
							oc.Value.SetParentIfNeeded(Parent);
						}
					}
				}
			}

			if (_trigger.ShouldSerializeResults())
			{
				_trigger.Results.SetParentIfNeeded(Parent);
			}

			if (IsEnabled)
			{
				StartWatching();
			}
		}

		/// <summary>
		/// A plain restriction is one condition, and an Or restriction adds each of its conditions.
		/// Every condition is subscribed on its full path, resolved from Parent.
		/// </summary>
		private void StartWatching()
		{
			if (_trigger.ShouldSerializeRestrictions())
			{
				foreach (var r in _trigger._restrictions)
				{
					string path;
					Condition[] conditions;
					Or or = r as Or;
					if (or != null)
					{
						conditions = or._conditions.ToArray();
						for (int i = 0; i < conditions.Length; i++)
						{
							var condition = conditions[i];
							path = Game.Resolver.GetFullPath(condition.Target, Parent, null, condition.WantsElements);
							SetupSubscription(path, condition);
							var lc = condition.Target as LiveComputedValue;
							if (lc != null)
							{
								lc.ValueChanged += OnLiveValueChanged;
							}
						}
					}
					else
					{
						path = Game.Resolver.GetFullPath(r.Target, Parent, null, r.WantsElements);
						SetupSubscription(path, r);
						LiveComputedValue lc = r.Target as LiveComputedValue;
						if (lc != null)
						{
							lc.ValueChanged += OnLiveValueChanged;
						}
					}
				}
			}
		}

		private void StopWatching()
		{
			foreach (var sub in _subscriptions.Values)
			{
				Game.Messenger.Unsubscribe(sub.Handle);
			}
			_subscriptions.Clear();

			if (_trigger.ShouldSerializeRestrictions())
			{
				foreach (var r in _trigger._restrictions)
				{
					Or or = r as Or;
					if (or != null)
					{
						for (int i = 0; i < or._conditions.Count; i++)
						{
							LiveComputedValue lc1 = or._conditions[i].Target as LiveComputedValue;
							if (lc1 != null)
							{
								lc1.ValueChanged -= OnLiveValueChanged;
							}
						}
					}
					LiveComputedValue lc = r.Target as LiveComputedValue;
					if (lc != null)
					{
						lc.ValueChanged -= OnLiveValueChanged;
					}
				}
			}
		}

		/// <summary>
		/// Finds the first subscription holding a condition whose Target is the sender and resolves
		/// that condition's path again. If the path changed, the condition moves, and the old
		/// subscription is removed once empty. For example, a condition alone on path A that now
		/// resolves to B leaves A unsubscribed and one subscription on B.
		/// </summary>
		private void OnLiveValueChanged(object sender, EventArgs e)
		{
			LiveComputedValue lc = (LiveComputedValue)sender;
			string oldPath = null;
			Subscription s = null;
			Condition c = null;
			foreach (var kv in _subscriptions)
			{
				foreach (var item in kv.Value.Conditions)
				{
					if (item.Target == lc)
					{
						oldPath = kv.Key;
						s = kv.Value;
						c = item;
						break;
					}
				}
				if (s != null && c != null) break;
			}
			var newPath = Game.Resolver.GetFullPath(c.Target, Parent, null, c.WantsElements);
			if (s != null && c != null && oldPath != newPath)
			{
				s.Conditions.Remove(c);
				if (s.Conditions.Count == 0)
				{
					_subscriptions.Remove(oldPath);
					Game.Messenger.Unsubscribe(s.Handle);
				}
				SetupSubscription(newPath, c);
			}
		}

		/// <summary>
		/// Reuses any subscription for the path, so two conditions on one path share one handle and
		/// OnTrigger runs once per message.
		/// </summary>
		private void SetupSubscription(string target, Condition condition)
		{
			Subscription subscription;
			if (!_subscriptions.TryGetValue(target, out subscription))
			{
				_subscriptions[target] = subscription = new Subscription();
				subscription.Handle = Game.Messenger.Subscribe<TriggerMessage>(target, OnTrigger);
			}
			subscription.Conditions.Add(condition);
		}

		public bool IsEnabled
		{
			get { return State.IsEnabled; }
			set
			{
				// Acts only on a real change: it notifies, starts or stops watching, and when
				// turning on runs the trigger at once if CanRun holds.
				if (State.IsEnabled != value)
				{
					State.IsEnabled = value;
					OnPropertyChanged("IsEnabled", value);
                    if (value)
                    {
                        StartWatching();
                    }
                    else
                    {
                        StopWatching();
                    }
                    if (value && CanRun)
					{
						Run();
					}
				}
			}
		}

		public bool CanRun
		{
			// True only when the trigger is enabled, every restriction evaluates true and no state
			// update is in progress. With two restrictions and one false, the result is false.
			get
			{
				if (!State.IsEnabled)
				{
					return false;
				}
				if (_trigger.ShouldSerializeRestrictions())
				{
					foreach (var r in _trigger._restrictions)
					{
						if (!Game.Resolver.Evaluate(r))
						{
							return false;
						}
					}
				}
				return !Game.IsUpdateStateInProgress;
			}
		}

		/// <summary>
		/// Counts calls to Run, including those with no results.
		/// </summary>
		public int Count { get; private set; }

		public List<Setter> Results { get { return _trigger.Results; } }

		private void OnTrigger(TriggerMessage message)
		{
			if (CanRun)
			{
				Run();
			}
		}

		int _depth;

		/// <summary>
		/// The result tasks are started in order but not awaited, so the scope ends once all have
		/// started. Faults that surface later are logged by the continuation; synchronous throws
		/// are logged and also published as an ErrorMessage.
		/// </summary>
		internal void Run()
		{
			Count++;

			if (_trigger.ShouldSerializeResults())
			{
				Game.Resolver.BeginScope();
				// A Run reached synchronously from inside another Run passes a depth one higher,
				// for example 2 inside 1.
				_depth++;
				try
				{
					foreach (var result in _trigger._results)
					{
						Game.Resolver.Execute(result, null, _depth).ContinueWith(t =>
						{
							if (t.IsFaulted)
							{
								Game.Logger.Important("Error running trigger {0}: {1}", Path, t.Exception);
							}
						});
					}
				}
				catch (Exception ex)
				{
					Game.Logger.Important("Error running trigger {0}: {1}", Path, ex);
					Game.Messenger.Publish(new ErrorMessage { Reason = new Reason(ex) });
				}
				finally
				{
					Game.Resolver.EndScope();
					_depth--;
				}
			}
		}

		/// <summary>
		/// A null or empty id gives the state's id plus a dash and a value from Game.GetCloneId;
		/// the new instance finds its definition through the copied OriginalPath.
		/// </summary>
		public override object Clone(ElementViewModel parent, string id)
		{
			var state = State.Clone() as TriggerState;
			if (string.IsNullOrEmpty(id))
			{
				state.Id = state.Id + "-" + Game.GetCloneId();
			}
			else
			{
				state.Id = id;
			}

			return new TriggerViewModel(Game, parent, state, parent.Path);
		}

		public void Update(Change change)
		{
			if (change.Type == ChangeType.Delete)
			{
				Delete();
			}
			else if (change.Values != null)
			{
				foreach (var value in change.Values)
				{
					var valueId = value.Id;
					switch (valueId)
					{
						case "IsEnabled":
							// Sets the state directly, so unlike the IsEnabled setter it does not
							// run the trigger; it only subscribes or unsubscribes.
							var enabled = value.Value.ToBool();
							if (State.IsEnabled != enabled)
							{
								State.IsEnabled = enabled;
								if (enabled)
								{
									StartWatching();
								}
								else
								{
									StopWatching();
								}
							}
							// Notifies even when the value did not change.
							OnPropertyChanged("IsEnabled", State.IsEnabled);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Stops watching first so no message reaches a trigger whose restrictions and results are
		/// being disposed.
		/// </summary>
		public override void Dispose()
		{
			StopWatching();

			if (_trigger.ShouldSerializeRestrictions())
			{
				foreach (var r in _trigger._restrictions)
				{
					r.Dispose();
				}
			}

			if (_trigger.ShouldSerializeResults())
			{
				foreach (var r in _trigger._results)
				{
					r.Dispose();
				}
			}

			base.Dispose();
		}

		public override string ToString()
		{
			return IsDisposed ? "{DELETED Trigger " + Path + "}" : "{Trigger " + Path + "}";
		}

		class Subscription
		{
			public object Handle;
			public List<Condition> Conditions = new List<Condition>(0);
		}
	}
}
