/*
 * Builds and maintains a tree of game-element view models, each wrapping an ElementState and
 * owning child element, action and trigger view models. One constructor rebuilds a subtree from
 * saved state alone; the other merges an Element definition with optional saved state, and for
 * lazy elements defers child creation until Load. Initialize then walks the tree, initializing
 * children, actions and triggers before running any eligible trigger. At runtime, Add, Set,
 * Subtract and the Delete methods change the view-model collections and the matching State lists
 * together under a lock, fire messenger triggers and raise property changes. Update applies
 * incremental Change objects, while UpdateState merges a whole ElementState into the existing
 * tree.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using PCLStorage;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;

namespace WelneRel.Core.ViewModels
{
	public class ElementViewModel : BaseViewModel<ElementState>
	{
		/// <summary>
		/// Decides whether Initialize runs triggers: it is inherited from the parent in the
		/// definition constructor, true for a new writable element with no saved state, and forced
		/// true by Load and on clones.
		/// </summary>
		protected bool _shouldRunTriggers;

		/// <summary>
		/// Taken by Add, Set, Subtract, the Delete methods, Clone, Update and Dispose so collection
		/// and state changes on one element happen one at a time.
		/// </summary>
		private readonly object _lock = new object();

		/// <summary>
		/// Matches everything up to and including the first dot, so replacing it drops the first
		/// path segment: "a.b.c" becomes "b.c", while a path with no dot is left unchanged.
		/// </summary>
		private static readonly Regex _idRegex = new Regex("^[^\\.]*\\.");

		/// <summary>
		/// Value before the most recent change made through the Value setter; the definition
		/// constructor starts it at the current value.
		/// </summary>
		object _previousValue;
		bool _isTemporary;
		public bool IsReadonly;
		public bool IsAggregator;
		public bool IsRealtime;
		public bool DisableEvents;
		public bool IsLoaded;
		/// <summary>
		/// Deferred child-creation closure for lazy elements; Load clears it so it runs at most
		/// once.
		/// </summary>
		System.Action _loadAction;

		/// <summary>
		/// These may stay null; the public properties create them on demand, so internal code
		/// checks for null instead of reading the properties.
		/// </summary>
		internal SafeObservableCollection<ElementViewModel> _elements;
		internal SafeObservableCollection<ActionViewModel> _actions;
		internal SafeObservableCollection<TriggerViewModel> _triggers;

		/// <summary>
		/// State-only constructor: rebuilds the subtree from saved state, picking QueueViewModel,
		/// ResourceViewModel or ElementViewModel by the runtime type of each child state, with the
		/// first matching test winning.
		/// </summary>
		public ElementViewModel(GameViewModel game, ElementViewModel parent, ElementState state, string path = null) : base(game, parent, state.Id, path)
		{
			State = state;
			State.Value.SetParentIfNeeded(this);
			State.AggegratorId.SetParentIfNeeded(this);

			// Subscribes to a LiveComputedValue, if the value is one, so that its recomputation
			// raises a Value property change.
			SetupValueChanged(null, State.Value);

			if (state.Elements != null)
			{
				_elements = new SafeObservableCollection<ElementViewModel>(state.Elements.Count);
				foreach (var childState in state.Elements)
				{
					ElementViewModel child;
					var qs = childState as QueueState;
					if (qs != null)
					{
						child = new QueueViewModel(game, this, qs, Path);
					}
					else
					{
						var rs = childState as ResourceState;
						if (rs != null)
						{
							child = new ResourceViewModel(game, this, rs, Path);
						}
						else
						{
							child = new ElementViewModel(game, this, childState, Path);
						}
					}

					_elements.Add(child);
					if (IsReadonly)
						child.IsReadonly = true;
					if (_isTemporary)
						child._isTemporary = _isTemporary;
					if (IsAggregator)
						child.IsAggregator = true;
				}
			}

			if (state.Actions != null)
			{
				_actions = new SafeObservableCollection<ActionViewModel>(state.Actions.Count);
				foreach (var actionState in state.Actions)
				{
					_actions.Add(new ActionViewModel(game, this, actionState, Path));
				}
			}

			if (state.Triggers != null)
			{
				_triggers = new SafeObservableCollection<TriggerViewModel>(state.Triggers.Count);
				foreach (var triggerState in state.Triggers)
				{
					_triggers.Add(new TriggerViewModel(game, this, triggerState, Path));
				}
			}

			// Copies DisplayFormat from the element resolved at this path with the first segment
			// stripped, e.g. Path "a.b.c" looks up "b.c"; if nothing resolves, the format is left
			// as it was.
			if (state.ShouldLookupDisplayFormat && !string.IsNullOrEmpty(Path))
			{
				var element = game.Resolver.Lookup<ElementViewModel>(_idRegex.Replace(Path, string.Empty));
				if (element != null)
					state.DisplayFormat = element.State.DisplayFormat;
			}
		}

		/// <summary>
		/// Definition constructor: combines an Element definition with optional saved state, and
		/// may defer building children when the element is lazy.
		/// </summary>
		public ElementViewModel(GameViewModel game, ElementViewModel parent, Element element, ElementState state = null, string path = null) : base(game, parent, element.Id, path)
		{
			// Inheritance is resolved first so that every flag read below reflects inherited
			// values.
			game.Resolver.CalculateInheritance(element);

			var hasAggregatorState = false;
			// The aggregator's own element always uses the game's shared AggregatorState in place
			// of any state passed in.
			if (element.IsAggregator && game.AggregatorId == Path)
				state = Game.AggregatorState;

			// On the server, only elements on the path to the aggregator or beneath it are built.
			// With AggregatorId "a.b", paths "a.b" and "a.b.c" set hasAggregatorState, "a" is kept
			// because "a.b" starts with "a.", and "x" is marked abstract, so it becomes readonly
			// and gets no children.
			if (Game.IsRunningOnServer && !string.IsNullOrEmpty(game.AggregatorId))
			{
				hasAggregatorState = Path == game.AggregatorId || Path.StartsWith(game.AggregatorId + ".");
				if (!hasAggregatorState && !game.AggregatorId.StartsWith(Path + "."))
				{
					// if we're not on the path to the aggregator, then don't create
					element.IsAbstract = true;
				}
			}

			IsReadonly = element.IsReadonly || element.IsAbstract;
			// Temporary only when the definition says so and there is either no saved state or the
			// saved state is in-memory only.
			_isTemporary = element.IsTemporary && (state == null || state.InMemoryOnly);
			IsAggregator = element.IsAggregator;
			IsRealtime = element.IsAggregator && element.IsRealtime;
			DisableEvents = element.IsAggregator && element.DisableEvents;
			// A writable element built without saved state runs its triggers, so loading saved
			// state does not fire them again unless the parent runs triggers.
			_shouldRunTriggers =
				(parent != null && parent._shouldRunTriggers) ||
				(state == null && !IsReadonly);

			// state may already have been replaced by AggregatorState above; CreateState is
			// virtual so subclasses can supply their own state type.
			State = state ?? CreateState(element);
			State.Value.SetParentIfNeeded(this);
			SetupValueChanged(null, State.Value);

			State.AggegratorId.SetParentIfNeeded(this);

			_previousValue = State.Value;

			if (!element.IsAbstract)
			{
				// The closure captures the state parameter as it stands at this point, so a later
				// Load builds children against the same saved state.
				if (IsLazy)
				{
					_loadAction = () =>
					{
						CreateChildren(element, state, hasAggregatorState);
					};
				}
				else
				{
					CreateChildren(element, state, hasAggregatorState);
				}
			}
		}

		/// <summary>
		/// Runs the deferred child creation once, then initializes the new subtree with triggers
		/// enabled. Clearing _loadAction before invoking it makes a repeated or re-entrant call do
		/// nothing, as it also does for non-lazy elements.
		/// </summary>
		public void Load()
		{
			var load = _loadAction;
			if (load != null)
			{
				Game.Logger.Important("Loading IsLazy: " + Path);
				_shouldRunTriggers = true;
				_loadAction = null;

				load();
				Initialize();
			}
		}

		/// <summary>
		/// Builds children from the definition and matches each to its saved child state by Id,
		/// then adds saved children that have no definition, then builds actions and triggers from
		/// State.
		/// </summary>
		void CreateChildren(Element element, ElementState state, bool hasAggregatorState)
		{
			IsLoaded = true;

			// A lazy definition has its contents loaded through Game.Loader before its children
			// are enumerated.
			if (element.IsLazy)
			{
				Game.Loader.LoadLazyElement(element);
			}

			if (element.ShouldSerializeElements())
			{
				if (_elements == null)
				{
					_elements = new SafeObservableCollection<ElementViewModel>(element.Elements.Count);
				}

				foreach (var child in element.Elements)
				{
					// Abstract children are skipped, which includes off-path elements marked
					// abstract on the server.
					if (child.IsAbstract)
						continue;

					// Readonly, aggregator and temporary flags are pushed onto the child
					// definitions before the child view models are built, so they carry down the
					// whole subtree.
					if (element.IsReadonly)
						child.IsReadonly = true;
					if (element.IsAggregator)
						child.IsAggregator = true;
					if (element.IsTemporary)
						child.IsTemporary = true;

					ElementState childState = null;
					// With saved state, a writable child that has no matching saved state is
					// dropped unless it is temporary; readonly children are built from the
					// definition alone. Without saved state, every non-abstract child is built.
					if (state != null && !child.IsReadonly)
					{
						childState = State.Elements == null ? null : State.Elements.FirstOrDefault(e => e.Id == child.Id);
						if (childState == null && !child.IsTemporary)
							continue;
					}

					var r = child as Resource;
					if (r != null)
					{
						var resourceChild = new ResourceViewModel(Game, this, r, childState as ResourceState, Path);
						_elements.Add(resourceChild);

						// A child built without saved state has its fresh state appended to
						// State.Elements so it is kept with the parent; a matched child state is
						// already in that list.
						if (State.Elements == null)
							State.Elements = new List<ElementState>(1);

						if (childState == null)
							State.Elements.Add(resourceChild.State);
					}
					else
					{
						var q = child as Queue;
						if (q != null)
						{
							var queueChild = new QueueViewModel(Game, this, q, childState as QueueState, Path);
							_elements.Add(queueChild);

							if (State.Elements == null)
								State.Elements = new List<ElementState>(1);

							if (childState == null)
								State.Elements.Add(queueChild.State);
						}
						else
						{
							var elementChild = new ElementViewModel(Game, this, child, childState, Path);
							_elements.Add(elementChild);

							if (State.Elements == null)
								State.Elements = new List<ElementState>(1);

							if (childState == null)
								State.Elements.Add(elementChild.State);
						}
					}
				}
			}

			// Second pass: saved child states whose Id matches no definition child still get a
			// view model built from state alone; states that match a definition were handled in
			// the first pass.
			if (state != null && state.Elements != null)
			{
				if (_elements == null)
				{
					_elements = new SafeObservableCollection<ElementViewModel>(state.Elements.Count);
				}

				foreach (var childState in state.Elements)
				{
					var child = element.Elements.FirstOrDefault(e => e.Id == childState.Id);
					if (child == null)
					{
						var qs = childState as QueueState;
						if (qs != null)
						{
							var q = new QueueViewModel(Game, this, qs, Path);
							_elements.Add(q);
						}
						else
						{
							var rs = childState as ResourceState;
							if (rs != null)
							{
								var r = new ResourceViewModel(Game, this, rs, Path);
								_elements.Add(r);
							}
							else
							{
								var eree = new ElementViewModel(Game, this, childState, Path);
								_elements.Add(eree);
							}
						}
					}
				}
			}

			// Actions and triggers come from State rather than the definition; a state that
			// carries its own definition uses the definition constructor, otherwise the state-only
			// one.
			if (State.ShouldSerializeActions())
			{
				if (_actions == null)
				{
					_actions = new SafeObservableCollection<ActionViewModel>(State.Actions.Count);
				}

				foreach (var actionState in State.Actions)
				{
					ActionViewModel action;
					if (actionState.Action == null)
					{
						action = new ActionViewModel(Game, this, actionState, Path);
					}
					else
					{
						action = new ActionViewModel(Game, this, actionState.Action, actionState, Path);
					}

					_actions.Add(action);
				}
			}

			if (State.ShouldSerializeTriggers())
			{
				if (_triggers == null)
				{
					_triggers = new SafeObservableCollection<TriggerViewModel>(State.Triggers.Count);
				}

				foreach (var triggerState in State.Triggers)
				{
					TriggerViewModel trigger;

					if (triggerState.Trigger == null)
					{
						trigger = new TriggerViewModel(Game, this, triggerState, Path);
					}
					else
					{
						trigger = new TriggerViewModel(Game, this, triggerState.Trigger, triggerState, Path);
					}

					_triggers.Add(trigger);
				}
			}
		}

		/// <summary>
		/// Factory for the state of a new element; subclasses override it to return their own state
		/// type.
		/// </summary>
		protected virtual ElementState CreateState(Element element)
		{
			return new ElementState(element);
		}

		/// <summary>
		/// Changing the flag cascades through the whole subtree. Clearing it on a writable element
		/// also clears InMemoryOnly, so the state is no longer marked in-memory only. Setting the
		/// same value does nothing.
		/// </summary>
		public bool IsTemporary
		{
			get { return _isTemporary; }
			set
			{
				if (_isTemporary != value)
				{
					_isTemporary = value;
					if (!_isTemporary && !IsReadonly)
						State.InMemoryOnly = false;

					if (_elements != null)
						foreach (var element in _elements)
						{
							element.IsTemporary = value;
						}
				}
			}
		}

		public bool IsLazy
		{
			get { return State.IsLazy; }
			internal set { State.IsLazy = value; }
		}

		public bool IsIndexed
		{
			get { return State.IsIndexed; }
		}

		/// <summary>
		/// Queues child element Initialize, then action Initialize, then trigger Initialize, then
		/// trigger runs, and executes them in that order, so every trigger is initialized before
		/// any runs. Triggers count twice because each adds two tasks: 2 elements, 1 action and 3
		/// triggers give a capacity of 9.
		/// </summary>
		public override void Initialize()
		{
			int count = 0;
			if (_elements != null) count += _elements.Count;
			if (_actions != null) count += _actions.Count;
			if (_triggers != null) count += _triggers.Count * 2;

			if(count == 0) return;

			var tasks = new List<System.Action>(count);

			if (_elements != null)
				foreach (var element in _elements)
					tasks.Add(element.Initialize);

			if (_actions != null)
				foreach (var action in _actions)
					tasks.Add(action.Initialize);

			if (_triggers != null)
			{
				foreach (var trigger in _triggers)
					tasks.Add(trigger.Initialize);

				foreach (var trigger in _triggers)
				{
					// Each queued lambda holds its own trigger; _shouldRunTriggers is read when
					// the task executes, not when it is queued.
					var temp = trigger;
					tasks.Add(() =>
					{
						if (temp.CanRun && _shouldRunTriggers)
							temp.Run();
					});
				}
			}

			foreach (var task in tasks)
				task();
		}

		public virtual object Value
		{
			get
			{
				// this is to allow casting of things like strings to int and such
				var value = State.Value;
				var computed = value as ComputedValue;
				if (computed != null)
					computed.ConversionType = State.DataType;

				return value;
			}
			// Non-null values have their live-value subscription moved and are converted to the
			// state's DataType; other data types pass through unchanged. A change stores the
			// value, records the previous one, raises Value and PreviousValue, and pushes the
			// element to Game.External when it has an aggregator id.
			set
			{
				if (value != null)
				{
					SetupValueChanged(State.Value, value);
					switch (State.DataType)
					{
						case DataType.Integer:
							value = value.ToInt();
							break;
						case DataType.String:
							value = value.ToString();
							break;
						case DataType.Bool:
							value = value.ToNullableBool();
							break;
						case DataType.Time:
							value = value.ToNullableTimeSpan();
							break;
						case DataType.DateTime:
							value = value.ToNullableDateTime();
							break;
					}
				}

				var oldValue = State.Value;
				if (oldValue != value)
				{
					State.Value = value;
					_previousValue = oldValue;
					OnPropertyChanged("Value", value);
					OnPropertyChanged("PreviousValue", oldValue);

					if (State.AggegratorId != null)
					{
						Game.External.Update(this);
					}
				}
			}
		}

		public object PreviousValue
		{
			get { return _previousValue; }
		}

		/// <summary>
		/// Reading this property creates an empty collection on first use, so _elements is never
		/// null afterwards.
		/// </summary>
		public SafeObservableCollection<ElementViewModel> Elements
		{
			get
			{
				return _elements ?? (_elements = new SafeObservableCollection<ElementViewModel>());
			}
		}

		public SafeObservableCollection<ActionViewModel> Actions
		{
			get
			{
				return _actions ?? (_actions = new SafeObservableCollection<ActionViewModel>());
			}
		}

		public SafeObservableCollection<TriggerViewModel> Triggers
		{
			get
			{
				return _triggers ?? (_triggers = new SafeObservableCollection<TriggerViewModel>());
			}
		}

		public DisplayFormat DisplayFormat
		{
			get
			{
				return State.DisplayFormat;
			}
		}

		/// <summary>
		/// Moves the ValueChanged subscription from the old LiveComputedValue to the new one;
		/// either may be null or not a live value, in which case that side is skipped.
		/// </summary>
		void SetupValueChanged(object oldValue, object newValue)
		{
			var c = oldValue as LiveComputedValue;
			if(c != null)
				c.ValueChanged -= OnComputedValueChanged;
			c = newValue as LiveComputedValue;
			if(c != null)
				c.ValueChanged += OnComputedValueChanged;
		}

		/// <summary>
		/// Re-reads the Value getter so that ConversionType is applied before listeners see the
		/// value.
		/// </summary>
		void OnComputedValueChanged(object sender, System.EventArgs e)
		{
			OnPropertyChanged("Value", Value);
		}


		/// <summary>
		/// Compares the current value, converted with ToInt, against the amount: a value of 12 can
		/// spend 10 or 12 but not 13.
		/// </summary>
		public virtual bool CanSpend(int amount)
		{
			var value = Value;
			return value.ToInt() >= amount;
		}

		/// <summary>
		/// Keeps the view-model collection and State.Elements aligned, creating either list if
		/// needed, then fires a messenger trigger on the child's path and raises an Elements change
		/// carrying the added item.
		/// </summary>
		void AddElement(ElementViewModel element)
		{
			if (_elements == null)
				_elements = new SafeObservableCollection<ElementViewModel>(1);
			_elements.Add(element);

			if (State.Elements == null)
				State.Elements = new List<ElementState>(1);
			State.Elements.Add(element.State);

			Game.Messenger.FireTrigger(element, element.Path);
			OnPropertyChanged("Elements", element);
		}

		void AddAction(ActionViewModel action)
		{
			if (_actions == null)
				_actions = new SafeObservableCollection<ActionViewModel>(1);
			_actions.Add(action);

			if (State.Actions == null)
				State.Actions = new List<ActionState>(1);
			State.Actions.Add(action.State);

			Game.Messenger.FireTrigger(action, action.Path);
			OnPropertyChanged("Actions", action);
		}

		void AddTrigger(TriggerViewModel trigger)
		{
			if (_triggers == null)
				_triggers = new SafeObservableCollection<TriggerViewModel>(1);
			_triggers.Add(trigger);

			if (State.Triggers == null)
				State.Triggers = new List<TriggerState>(1);
			State.Triggers.Add(trigger.State);

			Game.Messenger.FireTrigger(trigger, trigger.Path);
			OnPropertyChanged("Triggers", trigger);
		}

		/// <summary>
		/// Dispatches by runtime type; a value that is not an element, action or trigger view model
		/// is ignored.
		/// </summary>
		public virtual void Add(object value)
		{
			lock (_lock)
			{
				if (value is ElementViewModel)
				{
					var element = (ElementViewModel)value;

					AddElement(element);
					return;
				}

				if (value is ActionViewModel)
				{
					var action = (ActionViewModel)value;

					AddAction(action);
					return;
				}

				if (value is TriggerViewModel)
				{
					var trigger = (TriggerViewModel)value;

					AddTrigger(trigger);
				}
			}
		}

		/// <summary>
		/// Replaces the whole collection of that kind with the single given item: existing items
		/// are disposed, and both the view-model list and the State list are cleared before the
		/// item and its state are added.
		/// </summary>
		public virtual void Set(object value)
		{
			lock (_lock)
			{
				if (value is ElementViewModel)
				{
					var element = (ElementViewModel)value;

					if (_elements == null)
					{
						_elements = new SafeObservableCollection<ElementViewModel>(1);
					}
					else
					{
						foreach (var element2 in _elements)
							element2.Dispose();
						_elements.Clear();
					}

					if (State.Elements == null)
					{
						State.Elements = new List<ElementState>(1);
					}
					else
					{
						State.Elements.Clear();
					}

					_elements.Add(element);
					State.Elements.Add(element.State);

					Game.Messenger.FireTrigger(element, element.Path);
					OnPropertyChanged("Elements", value);
					return;
				}

				if (value is ActionViewModel)
				{
					var action = (ActionViewModel)value;

					if (_actions == null)
					{
						_actions = new SafeObservableCollection<ActionViewModel>(1);
					}
					else
					{
						foreach (var action2 in _actions)
							action2.Dispose();
						_actions.Clear();
					}

					if (State.Actions == null)
					{
						State.Actions = new List<ActionState>(1);
					}
					else
					{
						State.Actions.Clear();
					}

					_actions.Add(action);
					State.Actions.Add(action.State);

					Game.Messenger.FireTrigger(action, action.Path);
					OnPropertyChanged("Actions", value);
					return;
				}

				if (value is TriggerViewModel)
				{
					var trigger = (TriggerViewModel)value;

					if (_triggers == null)
					{
						_triggers = new SafeObservableCollection<TriggerViewModel>(1);
					}
					else
					{
						foreach (var trigger2 in _triggers)
							trigger2.Dispose();
						_triggers.Clear();
					}

					if (State.Triggers == null)
					{
						State.Triggers = new List<TriggerState>(1);
					}
					else
					{
						State.Triggers.Clear();
					}

					_triggers.Add(trigger);
					State.Triggers.Add(trigger.State);

					Game.Messenger.FireTrigger(trigger, trigger.Path);
					OnPropertyChanged("Triggers", value);
				}
			}
		}

		/// <summary>
		/// Disposes the item before removing it and its state from both lists, then fires the
		/// messenger trigger and raises a change that carries the whole collection rather than the
		/// removed item.
		/// </summary>
		public virtual void Subtract(object value)
		{
			lock (_lock)
			{
				if (value is ElementViewModel)
				{
					var element = (ElementViewModel)value;

					element.Dispose();

					if (_elements != null)
						_elements.Remove(element);

					if (State.Elements != null)
						State.Elements.Remove(element.State);

					Game.Messenger.FireTrigger(element, element.Path);
					OnPropertyChanged("Elements", _elements);
					return;
				}

				if (value is ActionViewModel)
				{
					var action = (ActionViewModel)value;

					action.Dispose();

					if (_actions != null)
						_actions.Remove(action);

					if (State.Actions != null)
						State.Actions.Remove(action.State);

					Game.Messenger.FireTrigger(action, action.Path);
					OnPropertyChanged("Actions", _actions);
					return;
				}

				if (value is TriggerViewModel)
				{
					var trigger = (TriggerViewModel)value;

					trigger.Dispose();

					if (_triggers != null)
						_triggers.Remove(trigger);

					if (State.Triggers != null)
						State.Triggers.Remove(trigger.State);

					Game.Messenger.FireTrigger(trigger, trigger.Path);
					OnPropertyChanged("Triggers", _triggers);
				}
			}
		}

		/// <summary>
		/// Disposes and clears every child and the saved child states; the change is raised even
		/// when there was nothing to delete.
		/// </summary>
		public void DeleteElements()
		{
			lock (_lock)
			{
				if (_elements != null)
				{
					foreach (var element in _elements)
						element.Dispose();

					_elements.Clear();
				}

				if (State.Elements != null)
				{
					State.Elements.Clear();
				}

				OnPropertyChanged("Elements", _elements);
			}
		}

		public void DeleteActions()
		{
			lock (_lock)
			{
				if (_actions != null)
				{
					foreach (var action in _actions)
						action.Dispose();

					_actions.Clear();
				}

				if (State.Actions != null)
				{
					State.Actions.Clear();
				}

				OnPropertyChanged("Actions", _actions);
			}
		}

		public void DeleteTriggers()
		{
			lock (_lock)
			{
				if (_triggers != null)
				{
					foreach (var trigger in _triggers)
						trigger.Dispose();

					_triggers.Clear();
				}

				if (State.Triggers != null)
				{
					State.Triggers.Clear();
				}

				OnPropertyChanged("Triggers", _triggers);
			}
		}

		/// <summary>
		/// Clones State and names the copy: a null or empty id gives the original id plus "-" plus
		/// Game.GetCloneId(), e.g. "hero" with clone id 3 becomes "hero-3". The copy is built with
		/// the state-only constructor under parent.Path, so parent must not be null, and has
		/// triggers enabled.
		/// </summary>
		public override object Clone(ElementViewModel parent, string id)
		{
			lock (_lock)
			{
				var state = State.Clone() as ElementState;

				if (string.IsNullOrEmpty(id))
					state.Id = state.Id + "-" + Game.GetCloneId();
				else
					state.Id = id;

				var viewModel = new ElementViewModel(Game, parent, state, parent.Path);
				viewModel._shouldRunTriggers = true;

				// Announces the new clone on this element's path; the clone is not initialized
				// here.
				Game.Messenger.Publish(Path, new CloneMessage { Element = viewModel });

				return viewModel;
			}
		}

		/// <summary>
		/// A delete change removes this element and stops. Otherwise only the entry with Id "Value"
		/// among change.Values is applied, and only when it differs by Equals.
		/// </summary>
		public virtual void Update(Change change)
		{
			lock (_lock)
			{
				if (change.Type == ChangeType.Delete)
				{
					Delete();
					return;
				}

				if (change.Values != null)
				{
					foreach (var value in change.Values)
					{
						var id = value.Id;
						if (id == "Value")
						{
							var oldValue = State.Value;
							var newValue = value.Value;
							if (!Equals(newValue, oldValue))
							{
								newValue.SetParentIfNeeded(this);
								State.Value = newValue;
								SetupValueChanged(oldValue, newValue);
								OnPropertyChanged("Value", newValue);
							}
						}
					}
				}

				// A full-state change deletes every existing child whose Id is not listed; the
				// loop walks backwards so indices not yet visited stay valid if children are
				// removed during the loop.
				if (change.IsFullState)
				{
					for (var i = Elements.Count - 1; i >= 0; i--)
					{
						var element = Elements[i];
						if (change.Elements != null)
							// ReSharper disable AccessToModifiedClosure
							if (change.Elements.Any(e => e.Id == element.Id))
								continue;
						// ReSharper restore AccessToModifiedClosure

						element.Delete();
					}
				}

				// Listed children that already exist are updated recursively. Unknown ids are
				// created unless their change is a delete, with Resource as the only distinguished
				// type, and are then added through AddElement, which fires the messenger trigger.
				if (change.Elements != null)
				{
					foreach (var value in change.Elements)
					{
						var element = _elements == null ? null : _elements.FirstOrDefault(e => e.Id == value.Id);
						if (element != null)
						{
							element.Update(value);
						}
						else
						{
							if (value.Type != ChangeType.Delete)
							{
								switch (value.ElementType)
								{
									case ChangeElementType.Resource:
										element = new ResourceViewModel(
											Game, this,
											(ResourceState)value.ToElement(), Path);
										break;
									default:
										element = new ElementViewModel(Game, this, value.ToElement(), Path);
										break;
								}

								AddElement(element);
								// only notify for new elements
								element.OnPropertyChanged("Value", element.Value);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Readonly elements ignore incoming state. The base applies the state, then the live-value
		/// subscription is moved and Value is raised only when the value differs by Equals.
		/// </summary>
		public override void UpdateState(ElementState state)
		{
			if (IsReadonly) return;

			var oldValue = State.Value;
			var newValue = state.Value;

			base.UpdateState(state);

			newValue.SetParentIfNeeded(this);
			SetupValueChanged(oldValue, newValue);
			if (!Equals(newValue, oldValue))
				OnPropertyChanged("Value", newValue);

			if (_elements != null)
			{
				// Walks backwards so RemoveAt leaves the unvisited indices unchanged; children
				// missing from the new state are removed and disposed unless they are readonly or
				// temporary.
				for (var i = _elements.Count - 1; i >= 0; i--)
				{
					var element = _elements[i];
					if ((state.Elements == null || state.Elements.FirstOrDefault(s => s.Id == element.Id) == null) &&
						!element.IsReadonly
						&& !element._isTemporary
						)
					{
						_elements.RemoveAt(i);
						element.Dispose();
					}
				}
			}

			if (state.Elements != null)
			{
				foreach (var st in state.Elements)
				{
					var element = _elements == null ? null : _elements.FirstOrDefault(e => e.Id == st.Id);
					if (element != null)
					{
						element.UpdateState(st);
					}
					else
					{
						var qs = st as QueueState;
						if (qs != null)
						{
							element = new QueueViewModel(Game, this, qs, Path);
						}
						else
						{
							var rs = st as ResourceState;
							if (rs != null)
							{
								element = new ResourceViewModel(Game, this, rs, Path);
							}
							else
							{
								element = new ElementViewModel(Game, this, st, Path);
							}
						}

						// New children are added through the Elements property, which creates the
						// list if needed, and are initialized at once; the parent's flags are
						// copied to them afterwards.
						Elements.Add(element);
						element.Initialize();
						if (IsReadonly)
							element.IsReadonly = true;
						if (_isTemporary)
							element._isTemporary = true;
						if (IsAggregator)
							element.IsAggregator = true;
					}
				}
			}

			// Actions and triggers are only updated or added here, never removed.
			if (state.Actions != null)
			{
				foreach (var st in state.Actions)
				{
					var action = _actions == null ? null : _actions.FirstOrDefault(a => a.Id == st.Id);
					if (action != null)
					{
						action.UpdateState(st);
					}
					else
					{
						action = new ActionViewModel(Game, this, st, Path);
						Actions.Add(action);
						action.Initialize();
					}
				}
			}

			if (state.Triggers != null)
			{
				foreach (var st in state.Triggers)
				{
					var inst = _triggers == null ? null : _triggers.FirstOrDefault(t => t.Id == st.Id);
					if (inst != null)
					{
						inst.UpdateState(st);
					}
					else
					{
						inst = new TriggerViewModel(Game, this, st, Path);
						Triggers.Add(inst);
						inst.Initialize();
					}
				}
			}
		}

		/// <summary>
		/// Unsubscribes from the live value, disposes all children, actions and triggers
		/// recursively, and disposes the aggregator id and value when they are disposable, then
		/// runs the base disposal; the collections themselves are not cleared.
		/// </summary>
		public override void Dispose()
		{
			lock (_lock)
			{
				SetupValueChanged(State.Value, null);

				if (_elements != null)
				{
					foreach (var element in _elements)
						element.Dispose();
				}

				if (_actions != null)
				{
					foreach (var action in _actions)
						action.Dispose();
				}

				if (_triggers != null)
				{
					foreach (var trigger in _triggers)
						trigger.Dispose();
				}

				State.AggegratorId.DisposeIfNeeded();
				State.Value.DisposeIfNeeded();
			}

			base.Dispose();
		}

		/// <summary>
		/// Marks disposed elements in the text so stale references stand out in logs.
		/// </summary>
		public override string ToString()
		{
			if (IsDisposed)
				return "{DELETED Element " + Path + "}";

			return "{Element " + Path + "}";
		}
	}
}
