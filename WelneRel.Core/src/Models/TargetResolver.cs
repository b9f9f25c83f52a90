/*
 * Turns dotted target strings into live view models, properties or parameter values, tests
 * conditions against what they resolve to, and runs setters that change them. Register and
 * Unregister keep two indexes: a global list per id and a ChildPaths map per parent.
 * LookupViewModel walks these indexes one path segment at a time. Targets beginning with an
 * underscore are looked up first in the top scope of a stack of temporary variables, then in the
 * parameter dictionary. Execute checks a setter's restrictions with Evaluate, hands While and
 * ForEach setters to their loop runners, then applies the operation according to the kind of
 * target it resolved. CalculateInheritance and the Find methods work on the underlying Element
 * model tree instead, merging inherited content and caching ancestors by their Inherits string.
 * Callers that open a scope with BeginScope must close it with EndScope.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Holds per-game lookup indexes and scope state, so one instance serves one GameViewModel, and
    /// Register must have run for a view model before path lookups can find it.
    /// </summary>
    public class TargetResolver
    {
        /// <summary>
        /// Caps the passes of a While loop; once 1000 passes end without a break or a failing
        /// restriction, ExecuteWhile logs and returns.
        /// </summary>
        const int MaxLoop = 1000;
        /// <summary>
        /// Execute throws when depth reaches this value; only running an action through a Run
        /// setter adds one to depth, while setters inside While and ForEach keep the caller's
        /// depth.
        /// </summary>
        const int MaxDepth = 100;

        readonly GameViewModel _gameViewModel;
        /// <summary>
        /// Resolved once when the resolver is built, and used only for Run setters that carry an
        /// ExternalId.
        /// </summary>
        readonly IExternalActionService _actionService = ServiceContainer.Resolve<IExternalActionService>();
        /// <summary>
        /// Keys are Inherits strings; a null search result is cached too, so a missing ancestor is
        /// searched for only once per resolver.
        /// </summary>
        readonly Dictionary<string, Element> _inheritanceCache = new Dictionary<string, Element>();

        /// <summary>
        /// Each dictionary is one scope of temporary variables; lookups and EvaluateSetterId only
        /// read the top scope through TryPeek, so variables in outer scopes are hidden while an
        /// inner scope is open.
        /// </summary>
        ConcurrentStack<Dictionary<string, object>> _variables = new ConcurrentStack<Dictionary<string, object>>();
        /// <summary>
        /// Maps every id to each registered view model carrying it; ids can repeat, which is why
        /// lookups try every candidate in turn. A null id is stored under the empty string.
        /// </summary>
        readonly Dictionary<string, List<BaseViewModel>> _lookup = new Dictionary<string, List<BaseViewModel>>();

        public TargetResolver(GameViewModel gameViewModel)
        {
            _gameViewModel = gameViewModel;
        }

        /// <summary>
        /// Adds the view model to the global list for its id and, when it has a parent, to that
        /// parent's ChildPaths under the same id; registering the same instance twice adds it
        /// twice.
        /// </summary>
        internal void Register(BaseViewModel viewModel)
        {
            // A null id is normalised to the empty string so that Register and Unregister always
            // agree on the dictionary key.
            var id = viewModel.Id ?? string.Empty;
            List<BaseViewModel> list;
            // Lists start with capacity 1 because most ids are expected to name a single view
            // model.
            if (!_lookup.TryGetValue(id, out list))
                _lookup[id] = list = new List<BaseViewModel>(1);
            list.Add(viewModel);

            var parent = viewModel.Parent;
            if (parent != null)
            {
                // ChildPaths is created lazily on the parent, so a view model with no registered
                // children keeps it null, and the path walk treats null as having no children.
                if (parent.ChildPaths == null)
                    parent.ChildPaths = new Dictionary<string, List<BaseViewModel>>(1);
                if (!parent.ChildPaths.TryGetValue(id, out list))
                    parent.ChildPaths[id] = list = new List<BaseViewModel>(1);
                list.Add(viewModel);
            }
        }

        /// <summary>
        /// Removes the view model from the global list and from the parent's ChildPaths entry for
        /// that id. Siblings sharing the id stay available to path lookup.
        /// </summary>
        internal void Unregister(BaseViewModel viewModel)
        {
            // Uses the same empty-string substitution as Register so the removal finds the same
            // list.
            var id = viewModel.Id ?? string.Empty;
            List<BaseViewModel> list;
            if (_lookup.TryGetValue(id, out list))
            {
                // The emptied list stays in the dictionary; LookupViewModel then sees zero
                // candidates for that id and returns null rather than failing.
                list.Remove(viewModel);
            }

            // Each null check guards the optional parent and its lazily created ChildPaths map
            // before the removal.
            if (viewModel.Parent != null && viewModel.Parent.ChildPaths != null && viewModel.Parent.ChildPaths.TryGetValue(id, out list))
                list.Remove(viewModel);
        }

        // For use in temporary setters operations
        public void BeginScope()
        {
            // The new scope becomes the top one, hiding any variables stored in the enclosing
            // scope until EndScope pops it.
            _variables.Push(new Dictionary<string, object>(0));
        }

        /// <summary>
        /// Wraps each ParameterState in a Property whose getter and setter read and write the
        /// state's Value, and stores it in the current top scope under the dictionary key. A null
        /// map or an empty scope stack makes this a no-op, and an existing key is overwritten.
        /// </summary>
        public void AddTemporaryVariables(Dictionary<string, ParameterState> variables)
        {
            Dictionary<string, object> scope;

            if (variables != null && _variables.TryPeek(out scope))
            {
                foreach (var kvp in variables)
                {
                    // The Property holds the state object itself, so writes through the variable
                    // change the ParameterState the caller passed in.
                    var state = kvp.Value;
                    scope[kvp.Key] = new Property
                    {
                        Name = state.Id,
                        DataType = state.DataType,
                        Object = state,
                        Getter = (o) => ((ParameterState)o).Value,
                        Setter = (o, v) => ((ParameterState)o).Value = v
                    };
                }
            }
        }

        /// <summary>
        /// Pops the top scope and discards it; with no scope on the stack TryPop returns false and
        /// nothing happens.
        /// </summary>
        public void EndScope()
        {
            Dictionary<string, object> scope;
            _variables.TryPop(out scope);
        }

        /// <summary>
        /// Resolves the target and returns a canonical path: an element's Path, or Path plus
        /// ".Elements" when wantsElements is set; another view model's Path; or, for a property
        /// owned by a view model, owner path plus property name. For example, the Value property of
        /// an element whose Path is "Root.Gold" gives "Root.Gold.Value".
        /// </summary>
        public string GetFullPath(object target, ElementViewModel parent, Dictionary<string,ParameterValue> parameters = null, bool wantsElements = false)
        {
            var result = Lookup(target, parent, parameters);

            // ElementViewModel is tested before BaseViewModel because an element also matches the
            // base type and needs its own Elements suffix handling.
            if (result is ElementViewModel)
            {
                var element = (ElementViewModel)result;
                // Concatenated paths are passed through Platform.String.Intern so repeated equal
                // paths share one string instance.
                return wantsElements ? Platform.String.Intern(element.Path + ".Elements") : element.Path;
            }
            else if (result is BaseViewModel)
            {
                var vm = (BaseViewModel)result;
                return vm.Path;
            }
            else if (result is Property)
            {
                var property  = (Property)result;
                var vm = property.Object as BaseViewModel;
                if (vm != null)
                    return Platform.String.Intern(vm.Path + "." + property.Name);
            }

            // Reached for unresolved targets and for properties whose owner is not a view model,
            // such as parameters and scope variables; the raw target string is returned instead.
            return target.ToTarget(parameters);
        }

        /// <summary>
        /// A result of some other type comes back as null through the as cast rather than throwing.
        /// </summary>
        public T Lookup<T>(object target, ElementViewModel parent = null, Dictionary<string,ParameterValue> parameters = null) where T : class
        {
            return Lookup(target, parent, parameters) as T;
        }

        public object Lookup(object target, ElementViewModel parent = null, Dictionary<string,ParameterValue> parameters = null)
        {
            return Lookup(target, parent, parameters, false);
        }

        /// <summary>
        /// Defaults to the game's parameters and the root element when none are given.
        /// createParameters lets LookupParameter add a missing parameter instead of returning null.
        /// </summary>
        internal object Lookup(object target, ElementViewModel parent, Dictionary<string,ParameterValue> parameters, bool createParameters)
        {
            if (parameters == null)
                parameters = _gameViewModel.Parameters;
            if (parent == null)
                parent = _gameViewModel.RootElement;

            // ToTarget turns the target object into its string form, using the parameters; a null
            // or empty result resolves to nothing.
            var id = target.ToTarget(parameters);
            if (string.IsNullOrEmpty(id))
                return null;

            // Splitting on dots gives one segment per step, so "Parent.Gold.Value" becomes the
            // three segments Parent, Gold and Value.
            var split = id.Split('.');

            // Underscore ids are variables: a temporary variable in the top scope wins, and the
            // parameter dictionary is the fallback. The underscore stays part of the key in both
            // places.
            if (id.StartsWith("_"))
            {
                var result = LookupSetterId(split);
                if (result != null)
                    return result;

                return LookupParameter(split, parameters, createParameters);
            }
            else
            {
                return LookupViewModel(parent, split);
            }
        }

        /// <summary>
        /// Walks the path segments starting at index, with reference as the current node. At
        /// segment 0 the start node is chosen from This, Parent or the global id list; later
        /// segments step through siblings, First/Last shortcuts, computed references, Parent and
        /// registered children. When several view models share an id, each is tried with the rest
        /// of the path and the first non-null result wins.
        /// </summary>
        private object LookupViewModel(BaseViewModel parent, string[] split, int index = 0, BaseViewModel reference = null)
        {
            for (var i = index; i < split.Length; i++)
            {
                var key = split[i];
                // Only a call starting at index 0 picks a start node; recursive calls begin at a
                // later index with reference already set.
                if (i == 0)
                {
                    if (key == "This")
                    {
                        reference = parent;
                    }
                    else if (key == "Parent")
                    {
                        reference = parent.Parent;
                    }
                    else
                    {
                        List<BaseViewModel> viewModels;
                        // An id that was never registered leaves reference null, and the checks
                        // further down then end the walk with null.
                        if (_lookup.TryGetValue(split[0], out viewModels))
                        {
                            if (viewModels.Count == 1)
                            {
                                reference = viewModels.First();
                            }
                            else
                            {
                                // Several registrations share this id, so each one is tried
                                // against the remaining segments; for a one-segment path the
                                // recursive call starts past the end and returns that candidate,
                                // so the first one wins.
                                foreach (var vm in viewModels)
                                {
                                    var result = LookupViewModel(parent, split, i + 1, vm);
                                    if (result != null)
                                    {
                                        result.LoadIfNeeded();
                                        return result;
                                    }
                                }
                                return null;
                            }
                        }
                    }

                    // A one-segment path ends here, returning the start node after making sure its
                    // lazy content is loaded.
                    if (i == split.Length - 1)
                    {
                        if (reference == null)
                            return null;

                        reference.LoadIfNeeded();
                        return reference;
                    }
                }
                
                // Reached when Parent is taken above the root or a previous step found nothing.
                if (reference == null)
                    return null;
                
                // Loads lazy content before any child or sibling is read, since ChildPaths and the
                // child lists may be empty until loading.
                reference.LoadIfNeeded();

                // Previous steps to the sibling just before the current node in its parent's list
                // of the same kind. The rest of the path continues from that sibling, which also
                // becomes the new parent. The first item gives index -1 and so returns null.
                if (key == "Previous")
                {
                    var p = reference.Parent;
                    var e = reference as ElementViewModel;
                    if (e != null)
                    {
                        var idx = p.Elements.IndexOf(e)-1;
                        if (0 <= idx && idx < p.Elements.Count)
                        {
                            e = p.Elements[idx];
                            return LookupViewModel(e, split, i + 1, e);
                        }
                        return null;
                    }

                    var action = reference as ActionViewModel;
                    if (action != null)
                    {
                        var idx = p.Actions.IndexOf(action)-1;
                        if (0 <= idx && idx < p.Actions.Count)
                        {
                            action = p.Actions[idx];
                            return LookupViewModel(action, split, i + 1, action);
                        }
                        return null;
                    }

                    var trigger = reference as TriggerViewModel;
                    if (trigger != null)
                    {
                        var idx = p.Triggers.IndexOf(trigger)-1;
                        if (0 <= idx && idx < p.Triggers.Count)
                        {
                            trigger = p.Triggers[idx];
                            return LookupViewModel(trigger, split, i + 1, trigger);
                        }
                        return null;
                    }
                }
                else if (key == "Next")
                {
                    // Mirrors Previous with +1: the last item gives an index equal to Count, which
                    // is out of range and returns null. A node that is not an element, action or
                    // trigger falls through to the ordinary child lookup below.
                    var p = reference.Parent;
                    var e = reference as ElementViewModel;
                    if (e != null)
                    {
                        var idx = p.Elements.IndexOf(e)+1;
                        if (0 <= idx && idx < p.Elements.Count)
                        {
                            e = p.Elements[idx];
                            return LookupViewModel(e, split, i + 1, e);
                        }
                        return null;
                    }

                    var action = reference as ActionViewModel;
                    if (action != null)
                    {
                        var idx = p.Actions.IndexOf(action)+1;
                        if (0 <= idx && idx < p.Actions.Count)
                        {
                            action = p.Actions[idx];
                            return LookupViewModel(action, split, i + 1, action);
                        }
                        return null;
                    }

                    var trigger = reference as TriggerViewModel;
                    if (trigger != null)
                    {
                        var idx = p.Triggers.IndexOf(trigger)+1;
                        if (0 <= idx && idx < p.Triggers.Count)
                        {
                            trigger = p.Triggers[idx];
                            return LookupViewModel(trigger, split, i + 1, trigger);
                        }
                        return null;
                    }
                }
                else if (i == split.Length - 1)
                {
                    // On the last segment a registered child with that id takes precedence over a
                    // built-in property of the same name; only when no child matches does
                    // LookupProperty run.
                    if (reference.ChildPaths != null && reference.ChildPaths.TryGetValue(key, out var viewModels))
                    {
                        if (viewModels.Count == 1)
                        {
                            var result = viewModels.First();
                            if (result != null)
                            {
                                result.LoadIfNeeded();
                                return result;
                            }
                        }
                        else
                        {
                            foreach (var vm in viewModels)
                            {
                                // The recursive call starts at i + 1, which equals the path
                                // length, so the loop body is skipped and the candidate itself is
                                // returned; in practice the first candidate is chosen.
                                var result = LookupViewModel(parent, split, i + 1, vm);
                                if (result != null)
                                {
                                    result.LoadIfNeeded();
                                    return result;
                                }
                            }
                            return null;
                        }
                    }

                    // split.Last() is the same segment as key here, because this branch runs only
                    // on the final segment.
                    return LookupProperty(reference, split.Last());
                }
                else if (key == "Value")
                {
                    // A Value segment in the middle of a path follows a reference: if the
                    // element's Value is a ComputedValue that calculates to an element, the rest
                    // of the path continues from that element. Otherwise the segment falls through
                    // to the ordinary child lookup.
                    var property = LookupProperty(reference, key) as Property;
                    var value = (property?.Get() as ComputedValue);
                    if (value != null)
                    {
                        // Calculate is given no parameters here, so the computed reference is
                        // evaluated without the caller's parameter map.
                        var vm = value.Calculate(null) as ElementViewModel;
                        if (vm != null)
                        {
                            return LookupViewModel(parent, split, i + 1, vm);
                        }
                    }
                }
                else if (key == "Elements")
                {
                    // "Elements.First" and "Elements.Last" jump to the first or last child element
                    // and skip two segments with i + 2. Any other word after Elements falls
                    // through to a child lookup for a child named "Elements".
                    var elementReference = reference as ElementViewModel;
                    if (elementReference != null)
                    {
                        // split[i + 1] always exists here, because the final segment was already
                        // handled by the branch above.
                        var key2 = split[i+1];
                        if (key2 == "First")
                        {
                            elementReference = elementReference.Elements.FirstOrDefault();
                            if (elementReference != null)
                            {
                                return LookupViewModel(elementReference, split, i+2, elementReference);
                            }
                        }
                        else if (key2 == "Last")
                        {
                            elementReference = elementReference.Elements.LastOrDefault();
                            if (elementReference != null)
                            {
                                return LookupViewModel(elementReference, split, i+2, elementReference);
                            }
                        }
                    }
                }
                else if (key == "Actions")
                {
                    // Same shortcut for the action list: "Actions.First" or "Actions.Last"
                    // continue the walk from that action.
                    var elementReference = reference as ElementViewModel;
                    if (elementReference != null)
                    {
                        var key2 = split[i+1];
                        if (key2 == "First")
                        {
                            var actionReference = elementReference.Actions.FirstOrDefault();
                            if (actionReference != null)
                            {
                                return LookupViewModel(actionReference, split, i+2, actionReference);
                            }
                        }
                        else if (key2 == "Last")
                        {
                            var actionReference = elementReference.Actions.LastOrDefault();
                            if (actionReference != null)
                            {
                                return LookupViewModel(actionReference, split, i+2, actionReference);
                            }
                        }
                    }
                }
                else if (key == "Triggers")
                {
                    // Same shortcut for the trigger list, continuing the walk from the first or
                    // last trigger.
                    var elementReference = reference as ElementViewModel;
                    if (elementReference != null)
                    {
                        var key2 = split[i+1];
                        if (key2 == "First")
                        {
                            var triggerReference = elementReference.Triggers.FirstOrDefault();
                            if (triggerReference != null)
                            {
                                return LookupViewModel(triggerReference, split, i+2, triggerReference);
                            }
                        }
                        else if (key2 == "Last")
                        {
                            var triggerReference = elementReference.Triggers.LastOrDefault();
                            if (triggerReference != null)
                            {
                                return LookupViewModel(triggerReference, split, i+2, triggerReference);
                            }
                        }
                    }
                }

                // At segment 0 the start node is already chosen, so the child step below must not
                // consume that segment a second time.
                if (i == 0)
                    continue;

                // Parent in the middle of a path moves up one level and goes on with the next
                // segment.
                if (key == "Parent")
                {
                    reference = reference.Parent;
                    continue;
                }

                // The ordinary step: the segment must name a registered child of the current node,
                // otherwise the whole path resolves to null.
                if (reference.ChildPaths == null)
                    return null;

                List<BaseViewModel> childViewModels;
                if (!reference.ChildPaths.TryGetValue(key, out childViewModels))
                    return null;

                // A unique child simply becomes the new reference; loading happens at the top of
                // the next iteration.
                if (childViewModels.Count == 1)
                {
                    reference = childViewModels.First();
                    continue;
                }

                // Duplicate child ids are tried one by one against the remaining segments, and the
                // first that resolves is returned.
                foreach (var vm in childViewModels)
                {
                    var result = LookupViewModel(parent, split, i+1, vm);
                    if (result != null)
                        return result;
                }

                return null;
            }

            // Reached when the start index is already past the end, as in the duplicate-candidate
            // calls, or when the final segment was consumed by a Parent or child step; the current
            // node is then the answer.
            return reference;
        }

        /// <summary>
        /// Resolves underscore ids against the top scope only. A one-segment id returns the stored
        /// object itself, usually a Property, so setters can write through it. Longer paths unwrap
        /// a Property to its value and, if that value is an element, walk the remaining segments
        /// from it.
        /// </summary>
        private object LookupSetterId(string[] split)
        {
            var id = split[0];
            object result;
            Dictionary<string, object> scope;

            if (_variables.TryPeek(out scope) && scope.TryGetValue(id, out result))
            {
                if (split.Length == 1)
                    return result;

                var property = result as Property;
                if (property != null)
                {
                    if (property.Name == id && split.Length == 1)
                    {
                        return property;
                    }

                    // For deeper paths the variable's current value is used, so a variable holding
                    // an element can be followed with more segments.
                    result = property.Get();
                }

                var target = result as ElementViewModel;
                if (target != null)
                {
                    return LookupViewModel(target, split, 1, target);
                }
            }

            return null;
        }

        /// <summary>
        /// Looks the id up in the parameter map, adding an empty ParameterValue only when
        /// createParameters is set. A parameter with a Target is recalculated on every lookup; one
        /// without a Target either becomes a writable Property for a one-segment id or is followed
        /// as an element reference.
        /// </summary>
        private object LookupParameter(string[] split, Dictionary<string,ParameterValue> parameters, bool createParameters)
        {
            var id = split[0];

            ParameterValue parameter;
            if (!parameters.TryGetValue(id, out parameter))
            {
                if (!createParameters)
                    return null;

                // Storing the new parameter in the map means later lookups and the returned
                // Property work on the same object.
                parameters[id] = parameter = new ParameterValue();
            }

            object result;
            if (parameter.Target != null)
            {
                // Non-view-model results are returned as they are, even when more segments follow.
                result = parameter.Target.Calculate(parameters);

                var vm = result as BaseViewModel;
                if (vm != null)
                {
                    return LookupViewModel(vm, split, 1, vm);
                }

                return result;
            }
            else
            {
                result = parameter.Value;

                if (split.Length == 1)
                {
                    // The getter prefers Target over Value. Deleting the property removes the id
                    // from the very dictionary used for this lookup.
                    var property = new Property { Name = id, Object = parameter, DataType = parameter.DataType };
                    property.Getter = (o) =>
                    {
                        var p = (ParameterValue)o;
                        return p.Target ?? p.Value;
                    };
                    property.DeleteMethod = (o) => parameters.Remove(id);
                    // Read-only parameters get no setter. A write stores the value and then fires
                    // a trigger named after the parameter, so listeners see the new value.
                    if (!parameter.IsReadonly)
                        property.Setter = (o, v) =>
                        {
                            ((ParameterValue)o).Value = v;
                            _gameViewModel.Messenger.FireTrigger(v, property.Name);
                        };

                    return property;
                }

                // Only element values can be followed by further segments; anything else ends the
                // lookup with null.
                var vm = result as ElementViewModel;
                if (vm != null)
                {
                    return LookupViewModel(vm, split, 1, vm);
                }
            }

            return null;
        }

        /// <summary>
        /// Builds a new Property on each call, binding getters and, for writable names, setters to
        /// the given view model. Parent returns the parent view model itself rather than a
        /// Property. The type checks run in order (trigger, action, resource, queue, element); a
        /// name not handled by one type's switch moves on to the next check, and an unknown name
        /// yields null.
        /// </summary>
        private object LookupProperty(BaseViewModel root, string name)
        {
            if (name == "Parent")
            {
                return root.Parent;
            }

            var trigger = root as TriggerViewModel;
            if (trigger != null)
            {
                switch (name)
                {
                    case "Id":
                        // Properties without a Setter, such as Id, Count and Path here, are
                        // read-only to setters that target them.
                        return new Property { Name = name, DataType = DataType.String, Object = trigger, Getter = o => ((TriggerViewModel)o).Id };

                    case "IsEnabled":
                        // Incoming values go through ToBool before being stored, so setters can
                        // supply loosely typed values.
                        return new Property { Name = name, DataType = DataType.Bool, Object = trigger, Getter = o => ((TriggerViewModel)o).IsEnabled, Setter = (o, v) => ((TriggerViewModel)o).IsEnabled = v.ToBool() };

                    case "Count":
                        return new Property { Name = name, DataType = DataType.Integer, Object = trigger, Getter = o => ((TriggerViewModel)o).Count };

                    case "Path":
                        return new Property { Name = name, DataType = DataType.String, Object = trigger, Getter = o => ((TriggerViewModel)o).Path };
                }
            }

            var action = root as ActionViewModel;
            if (action != null)
            {
                switch (name)
                {
                    case "Id":
                        return new Property { Name = name, DataType = DataType.String, Object = action, Getter = o => ((ActionViewModel)o).Id };

                    case "IsEnabled":
                        return new Property { Name = name, DataType = DataType.Bool, Object = action, Getter = o => ((ActionViewModel)o).IsEnabled, Setter = (o, v) => ((ActionViewModel)o).IsEnabled = v.ToBool() };

                    case "Path":
                        return new Property { Name = name, DataType = DataType.String, Object = action, Getter = o => ((ActionViewModel)o).Path };
                }
            }

            var resource = root as ResourceViewModel;
            if (resource != null)
            {
                switch (name)
                {
                    case "OutputMax":
                        // Resource limits and rates convert with ToNullableInt, so a value that
                        // converts to null can be stored.
                        return new Property { Name = name, Object = resource, Getter = o => ((ResourceViewModel)o).OutputMax, Setter = (o, v) => ((ResourceViewModel)o).OutputMax = v.ToNullableInt() };

                    case "OutputRate":
                        return new Property { Name = name, Object = resource, Getter = o => ((ResourceViewModel)o).OutputRate, Setter = (o, v) => ((ResourceViewModel)o).OutputRate = v.ToNullableInt() };

                    case "OutputDuration":
                        // Durations convert with ToTimeSpan; TimeRemaining below has no setter and
                        // is read-only.
                        return new Property { Name = name, DataType = DataType.Time, Object = resource, Getter = o => ((ResourceViewModel)o).OutputDuration, Setter = (o, v) => ((ResourceViewModel)o).OutputDuration = v.ToTimeSpan() };

                    case "Max":
                        return new Property { Name = name, Object = resource, Getter = o => ((ResourceViewModel)o).Max, Setter = (o, v) => ((ResourceViewModel)o).Max = v.ToNullableInt() };

                    case "Min":
                        return new Property { Name = name, Object = resource, Getter = o => ((ResourceViewModel)o).Min, Setter = (o, v) => ((ResourceViewModel)o).Min = v.ToNullableInt() };

                    case "TimeRemaining":
                        return new Property { Name = name, DataType = DataType.Time, Object = resource, Getter = o => ((ResourceViewModel)o).TimeRemaining };
                }
            }

            var queue = root as QueueViewModel;
            if (queue != null)
            {
                switch (name)
                {
                    case "IsEnabled":
                        return new Property { Name = name, DataType = DataType.Bool, Object = queue, Getter = o => ((QueueViewModel)o).IsEnabled, Setter = (o, v) => ((QueueViewModel)o).IsEnabled = v.ToBool() };

                    case "Queue":
                        // Reports only the number of queued items; the queue contents are not
                        // reachable through this property.
                        return new Property { Name = name, Object = queue, Getter = o => ((QueueViewModel)o).Queue.Count };

                    case "Limit":
                        return new Property { Name = name, Object = queue, Getter = o => ((QueueViewModel)o).Limit, Setter = (o, v) => ((QueueViewModel)o).Limit = v.ToInt() };

                    case "TimeRemaining":
                        return new Property { Name = name, Object = queue, DataType = DataType.Time, Getter = o => ((QueueViewModel)o).TimeRemaining };

                    case "TotalTimeRemaining":
                        return new Property { Name = name, Object = queue, DataType = DataType.Time, Getter = o => ((QueueViewModel)o).TotalTimeRemaining };

                    case "PercentComplete":
                        return new Property { Name = name, Object = queue, DataType = DataType.Integer, Getter = o => (int)((QueueViewModel)o).PercentComplete };

                    case "IsRunning":
                        return new Property { Name = name, Object = queue, DataType = DataType.Bool, Getter = o => ((QueueViewModel)o).IsRunning };

                    case "NotificationsEnabled":
                        return new Property { Name = name, Object = queue, DataType = DataType.Bool, Getter = o => ((QueueViewModel)o).NotificationsEnabled, Setter = (o, v) => ((QueueViewModel)o).NotificationsEnabled = v.ToBool() };
                }
            }

            var element = root as ElementViewModel;
            if (element != null)
            {
                switch (name)
                {
                    case "Id":
                        return new Property { Name = name, DataType = DataType.String, Object = element, Getter = o => ((ElementViewModel)o).Id };

                    case "Value":
                        // DataType is copied from the element's State when the Property is
                        // created, and later comparisons in Evaluate depend on it.
                        return new Property { Name = name, DataType = element.State.DataType, Object = element, Getter = o => ((ElementViewModel)o).Value, Setter = (o, v) => ((ElementViewModel)o).Value = v };

                    case "PreviousValue":
                        return new Property { Name = name, DataType = element.State.DataType, Object = element, Getter = o => ((ElementViewModel)o).PreviousValue };

                    case "Elements":
                        // Reports 0 when the child collection was never created. Deleting the
                        // property removes every child element instead of the property.
                        return new Property { Name = name, Object = element, Getter = o => (((ElementViewModel)o)._elements != null) ? (((ElementViewModel)o)._elements).Count : 0, DeleteMethod = o => ((ElementViewModel)o).DeleteElements() };

                    case "Triggers":
                        return new Property { Name = name, Object = element, Getter = o => (((ElementViewModel)o)._triggers != null) ? (((ElementViewModel)o)._triggers).Count : 0, DeleteMethod = o => ((ElementViewModel)o).DeleteTriggers() };

                    case "Actions":
                        return new Property { Name = name, Object = element, Getter = o => (((ElementViewModel)o)._actions != null) ? (((ElementViewModel)o)._actions).Count : 0, DeleteMethod = o => ((ElementViewModel)o).DeleteActions() };

                    case "IsLazy":
                        return new Property { Name = name, DataType = DataType.Bool, Object = element, Getter = o => ((ElementViewModel)o).IsLazy, Setter = (o, v) => ((ElementViewModel)o).IsLazy = v.ToBool() };

                    case "IsTemporary":
                        return new Property { Name = name, DataType = DataType.Bool, Object = element, Getter = o => ((ElementViewModel)o).IsTemporary, Setter = (o, v) => ((ElementViewModel)o).IsTemporary = v.ToBool() };

                    case "Path":
                        return new Property { Name = name, DataType = DataType.String, Object = element, Getter = o => ((ElementViewModel)o).Path };
                }
            }

            return null;
        }

        /// <summary>
        /// Returns whether the condition holds. The branch is chosen by what the target resolved
        /// to, in this order: queue, element, Property, then plain values. Comparisons a branch
        /// does not handle return false.
        /// </summary>
        public bool Evaluate(Condition condition, Dictionary<string,ParameterValue> parameters = null)
        {
            // A Changed condition always passes at evaluation time, before any lookup happens.
            if (condition.Comparison == Comparison.Changed)
                return true;

            if (parameters == null)
                parameters = _gameViewModel.Parameters;

            var orCondition = condition as Or;
            if (orCondition != null)
            {
                foreach (var c in orCondition.Conditions)
                {
                    // Each inner condition and its target and value are given the Or's parent
                    // before evaluation, so relative paths resolve from the same place. The first
                    // true inner condition ends the loop, and an empty Or is false.
                    c.Parent = orCondition.Parent;
                    c.Target.SetParentIfNeeded(orCondition.Parent);
                    c.Value.SetParentIfNeeded(orCondition.Parent);

                    if (Evaluate(c, parameters))
                        return true;
                }
                return false;
            }

            var expectedValue = condition.Value;

            var expectedValueAsComputedValue = expectedValue as ComputedValue;
            // The expected side is calculated once here with the parameters, before the actual
            // side is looked up.
            if (expectedValueAsComputedValue != null)
                expectedValue = expectedValueAsComputedValue.Calculate(parameters);

            var actualValue = condition.Lookup(parameters);

            var expectedValueAsVm = expectedValue as BaseViewModel;

            // Queues compare their item count. For example, 3 queued items against GreaterThan "2"
            // gives 3 > 2, which is true. Contains matches queued items by Path. A null queue
            // counts as 0, fails Contains and passes DoesNotContain.
            var actualValueAsQueue = actualValue as QueueViewModel;
            if (actualValueAsQueue != null)
            {
                int actualQueueCount = actualValueAsQueue.Queue == null ? 0 : actualValueAsQueue.Queue.Count;
                switch (condition.Comparison)
                {
                    case Comparison.Equal:
                        return actualQueueCount == expectedValue.ToInt(parameters);

                    case Comparison.NotEqual:
                        return actualQueueCount != expectedValue.ToInt(parameters);

                    case Comparison.GreaterThan:
                        return actualQueueCount > expectedValue.ToInt(parameters);

                    case Comparison.LessThan:
                        return actualQueueCount < expectedValue.ToInt(parameters);

                    case Comparison.GreaterThanOrEqual:
                        return actualQueueCount >= expectedValue.ToInt(parameters);

                    case Comparison.LessThanOrEqual:
                        return actualQueueCount <= expectedValue.ToInt(parameters);

                    case Comparison.Contains:
                        if (expectedValueAsVm != null && actualValueAsQueue.Queue != null)
                            return actualValueAsQueue.Queue.Select(q => q.Path).Contains(expectedValueAsVm.Path);
                        return false;

                    case Comparison.DoesNotContain:
                        if (expectedValueAsVm != null && actualValueAsQueue.Queue != null)
                            return !actualValueAsQueue.Queue.Select(q => q.Path).Contains(expectedValueAsVm.Path);
                        return true;

                    default:
                        return false;
                }
            }

            // Elements support equality with == against the expected element and membership tests.
            // A non-view-model expected value is matched by string against the Id of child
            // elements, triggers and actions, so Contains "Sword" is true when any of these has
            // the id Sword. A view-model expected value is matched by list membership.
            var actualValueAsElement = actualValue as ElementViewModel;
            if (actualValueAsElement != null)
            {
                switch (condition.Comparison)
                {
                    case Comparison.Equal:
                        return actualValueAsElement == (expectedValue as ElementViewModel);

                    case Comparison.NotEqual:
                        return actualValueAsElement != (expectedValue as ElementViewModel);

                    case Comparison.Contains:
                        if (expectedValue == null)
                            return false;

                        if (expectedValueAsVm == null)
                        {
                            if (actualValueAsElement._elements != null  && actualValueAsElement._elements.Select(e => e.Id).Contains(expectedValue.ToString()))
                                return true;

                            if (actualValueAsElement._triggers != null && actualValueAsElement._triggers.Select(e => e.Id).Contains(expectedValue.ToString()))
                                return true;

                            if (actualValueAsElement._actions != null && actualValueAsElement._actions.Select(e => e.Id).Contains(expectedValue.ToString()))
                                return true;

                            return false;
                        }

                        if (actualValueAsElement._elements != null && actualValueAsElement._elements.Contains(expectedValueAsVm))
                            return true;

                        if (actualValueAsElement._triggers != null && actualValueAsElement._triggers.Contains(expectedValueAsVm))
                            return true;

                        if (actualValueAsElement._actions != null && actualValueAsElement._actions.Contains(expectedValueAsVm))
                            return true;

                        return false;

                    case Comparison.DoesNotContain:
                        // A null expected value makes DoesNotContain false, just as it makes
                        // Contains false.
                        if (expectedValue == null)
                            return false;

                        if (expectedValueAsVm == null)
                        {
                            if (actualValueAsElement._elements != null && actualValueAsElement._elements.Select(e => e.Id).Contains(expectedValue.ToString()))
                                return false;

                            if (actualValueAsElement._triggers != null && actualValueAsElement._triggers.Select(e => e.Id).Contains(expectedValue.ToString()))
                                return false;

                            // The action list is the last place checked, so its result decides the
                            // answer directly.
                            if (actualValueAsElement._actions != null)
                                return !actualValueAsElement._actions.Select(e => e.Id).Contains(expectedValue.ToString());

                            return true;
                        }

                        if (actualValueAsElement._elements != null && actualValueAsElement._elements.Contains(expectedValueAsVm))
                            return false;

                        if (actualValueAsElement._triggers != null && actualValueAsElement._triggers.Contains(expectedValueAsVm))
                            return false;

                        if (actualValueAsElement._actions != null)
                            return !actualValueAsElement._actions.Contains(expectedValueAsVm);

                        return true;

                    default:
                        return false;
                }
            }

            // For Property targets, equality compares strings exactly when both sides are strings;
            // a null expected value checks whether the property's value is null; anything else is
            // compared after ToInt, so "5" equals 5. Ordering comparisons depend on the property's
            // DataType.
            var vm = actualValue as Property;
            if (vm != null)
            {
                switch (condition.Comparison)
                {
                    case Comparison.Equal:
                        var v = vm.Get();

                        var expectedString = expectedValue as string;
                        var valueString = v as string;
                        if (expectedString != null && valueString != null)
                            return expectedString == valueString;
                        
                        if (expectedValue == null) // Not sure if this is good or not.
                            return v == null;
                        
                        return v.ToInt(parameters) == expectedValue.ToInt(parameters);

                    case Comparison.NotEqual:
                        var w = vm.Get();

                        var expectedString2 = expectedValue as string;
                        var valueString2 = w as string;
                        if (expectedString2 != null && valueString2 != null)
                            return expectedString2 != valueString2;

                        if (expectedValue == null) // Not sure if this is good or not.
                            return w != null;

                        return w.ToInt(parameters) != expectedValue.ToInt(parameters);

                    case Comparison.GreaterThan:
                        switch (vm.DataType)
                        {
                            case DataType.Integer:
                                return vm.Get().ToInt(parameters) > expectedValue.ToInt(parameters);

                            case DataType.String:
                                // String properties compare their length with an integer: "abc"
                                // GreaterThan 2 is true. A null value makes the lifted comparison
                                // false.
                                return vm.Get()?.ToString().Length > expectedValue.ToInt(parameters);

                            case DataType.Time:
                                // Time properties compare as TimeSpan and DateTime properties as
                                // DateTime; any other DataType makes every ordering comparison
                                // false.
                                return vm.Get().ToTimeSpan(parameters) > expectedValue.ToTimeSpan(parameters);

                            case DataType.DateTime:
                                return vm.Get().ToDateTime(parameters) > expectedValue.ToDateTime(parameters);

                            default:
                                return false;
                        }

                    case Comparison.LessThan:
                        switch (vm.DataType)
                        {
                            case DataType.Integer:
                                return vm.Get().ToInt(parameters) < expectedValue.ToInt(parameters);

                            case DataType.String:
                                return vm.Get()?.ToString().Length < expectedValue.ToInt(parameters);

                            case DataType.Time:
                                return vm.Get().ToTimeSpan(parameters) < expectedValue.ToTimeSpan(parameters);

                            case DataType.DateTime:
                                return vm.Get().ToDateTime(parameters) < expectedValue.ToDateTime(parameters);

                            default:
                                return false;
                        }

                    case Comparison.GreaterThanOrEqual:
                        switch (vm.DataType)
                        {
                            case DataType.Integer:
                                return vm.Get().ToInt(parameters) >= expectedValue.ToInt(parameters);

                            case DataType.String:
                                return vm.Get()?.ToString().Length >= expectedValue.ToInt(parameters);

                            case DataType.Time:
                                return vm.Get().ToTimeSpan(parameters) >= expectedValue.ToTimeSpan(parameters);

                            case DataType.DateTime:
                                return vm.Get().ToDateTime(parameters) >= expectedValue.ToDateTime(parameters);

                            default:
                                return false;
                        }

                    case Comparison.LessThanOrEqual:
                        switch (vm.DataType)
                        {
                            case DataType.Integer:
                                return vm.Get().ToInt(parameters) <= expectedValue.ToInt(parameters);

                            case DataType.String:
                                return vm.Get()?.ToString().Length <= expectedValue.ToInt(parameters);

                            case DataType.Time:
                                return vm.Get().ToTimeSpan(parameters) <= expectedValue.ToTimeSpan(parameters);

                            case DataType.DateTime:
                                return vm.Get().ToDateTime(parameters) <= expectedValue.ToDateTime(parameters);

                            default:
                                return false;
                        }

                    default:
                        return false;
                }
            }

            // For plain values, a null expected value only supports equality and inequality with
            // null.
            if (expectedValue == null)
            {
                switch (condition.Comparison)
                {
                    case Comparison.Equal: return actualValue == null;
                    case Comparison.NotEqual: return actualValue != null;
                    default: return false;
                }
            }
            
            // If either side is an int or long, both sides are compared through ToInt.
            if (expectedValue is int || expectedValue is long || actualValue is int || actualValue is long)
            {
                switch (condition.Comparison)
                {
                    case Comparison.Equal: return actualValue.ToInt(parameters) == expectedValue.ToInt(parameters);
                    case Comparison.NotEqual: return actualValue.ToInt(parameters) != expectedValue.ToInt(parameters);
                    case Comparison.GreaterThan: return actualValue.ToInt(parameters) > expectedValue.ToInt(parameters);
                    case Comparison.LessThan: return actualValue.ToInt(parameters) < expectedValue.ToInt(parameters);
                    case Comparison.GreaterThanOrEqual: return actualValue.ToInt(parameters) >= expectedValue.ToInt(parameters);
                    case Comparison.LessThanOrEqual: return actualValue.ToInt(parameters) <= expectedValue.ToInt(parameters);
                    default: return false;
                }
            }

            // Strings support only equality against the actual value's ToString, where a null
            // actual value never equals a string.
            var expectedValueAsString = expectedValue as string;
            if (expectedValueAsString != null && expectedValue != null)
            {
                switch (condition.Comparison)
                {
                    case Comparison.Equal: return (actualValue?.ToString() == expectedValueAsString);
                    case Comparison.NotEqual: return (actualValue?.ToString() != expectedValueAsString);
                    default: return false;
                }
            }

            // Any other pairing, such as a bool expected value against a non-numeric actual value,
            // counts as not satisfied.
            return false;
        }

        /// <summary>
        /// Applies one setter. It guards depth, checks restrictions, hands loops to their runners,
        /// computes the value, resolves the target, then acts on the target type: event, queue,
        /// element, Run, Property, then deleting another view model. Last of all it records the
        /// result under setter.Id when one is given.
        /// </summary>
        public async Task Execute(Setter setter, Dictionary<string,ParameterValue> parameters, int depth)
        {
            // Guards against runaway recursion through actions that run actions; the exception
            // propagates out of every nested call.
            if (depth >= MaxDepth)
                throw new Exception("Stackoverflow, depth just hit: " + depth);

            // While setters have their own restrictions code because they use them to break/continue
            if (setter.ShouldSerializeRestrictions())
            {
                // Any failing restriction skips the setter silently. While and ForEach also pass
                // through this check, so a While with false restrictions runs no pass at all.
                foreach (var restriction in setter.Restrictions)
                {
                    if (!Evaluate(restriction, parameters))
                        return;
                }
            }

            var whileSetter = setter as While;
            if (whileSetter != null)
            {
                await ExecuteWhile(whileSetter, parameters, depth);
                return;
            }

            var foreachSetter = setter as ForEach;
            if (foreachSetter != null)
            {
                await ExecuteForEach(foreachSetter, parameters, depth);
                return;
            }

            // The value is computed before the target is looked up, so a computed value sees the
            // parameters as they were before any change made by this setter.
            var value = setter.Value;

            var valueAsComputedValue = value as ComputedValue;
            if (valueAsComputedValue != null)
                value = valueAsComputedValue.Calculate(parameters);

            var valueAsVm = value as BaseViewModel;

            var target = setter.Lookup(parameters);

            // Events change nothing: a message keyed by setter.Id, or the empty string when Id is
            // null, is published with the resolved target and value.
            if (setter.Operation == Operation.Event)
            {
                _gameViewModel.Messenger.Publish(setter.Id ?? string.Empty, new EventMessage() { ExternalId = setter.ExternalId, Target = target, Value = value });
                return;
            }

            // Queue times accept only Set, Add and Subtract. Set breaks out of the switch and lets
            // the later steps run, while Add and Subtract return at once; any other operation
            // falls through unchanged.
            var queueTarget = target as QueueViewModel;
            if (queueTarget != null)
            {
                if (queueTarget.IsReadonly)
                    return;

                switch (setter.Operation)
                {
                    case Operation.Set:
                        queueTarget.SetTime(value.ToNullableTimeSpan());
                        break;

                    case Operation.Add:
                        queueTarget.AddTime(value.ToNullableTimeSpan());
                        return;

                    case Operation.Subtract:
                        queueTarget.SubtractTime(value.ToNullableTimeSpan());
                        return;
                }
            }

            var elementTarget = target as ElementViewModel;
            // Read-only elements ignore every operation. A view-model value is cloned under the
            // target, with SetId as the new id, rather than moved. A plain value replaces Value
            // for Set, Move and Add alike. Delete returns at once, while the other cases break and
            // continue to the steps below.
            if (elementTarget != null)
            {
                if (elementTarget.IsReadonly)
                    return;

                switch (setter.Operation)
                {
                    case Operation.Set:
                        if (valueAsVm != null)
                        {
                            var clone = valueAsVm.Clone(elementTarget, setter.SetId.ToTarget(parameters)) as BaseViewModel;
                            // value is reassigned to the clone so the setter-id step below records
                            // the new copy, not the source; Initialize runs only after the clone
                            // is in place.
                            elementTarget.Set(value = clone);
                            clone.Initialize();
                        }
                        else
                        {
                            elementTarget.Value = value;
                        }
                        break;

                    case Operation.Move:
                        if (valueAsVm != null)
                        {
                            var clone = valueAsVm.Clone(elementTarget, setter.SetId.ToTarget(parameters)) as BaseViewModel;

                            elementTarget.Add(value = clone);

                            // The source is deleted only after its clone has been added, so the
                            // moved content is never absent from the tree.
                            valueAsVm.Delete();
                            clone.Initialize();
                        }
                        else
                        {
                            elementTarget.Value = value;
                        }
                        break;

                    case Operation.Add:
                        if (valueAsVm != null)
                        {
                            var clone = valueAsVm.Clone(elementTarget, setter.SetId.ToTarget(parameters)) as BaseViewModel;

                            elementTarget.Add(value = clone);

                            clone.Initialize();
                        }
                        else
                        {
                            elementTarget.Value = value;
                        }
                        break;

                    case Operation.Subtract:
                        elementTarget.Subtract(value);
                        break;

                    case Operation.Delete:
                        elementTarget.Delete();
                        return;
                }
            }

            // Run without an ExternalId executes the resolved action in a fresh scope at depth +
            // 1; a non-null reason is raised as a ReasonException. The finally block pops the
            // scope even when the action throws. With an ExternalId the external action service
            // runs the setter instead, and in every case nothing below runs.
            if (setter.Operation == Operation.Run)
            {
                if (setter.ExternalId == null)
                {
                    var action = target as ActionViewModel;
                    if (action != null)
                    {
                        try
                        {
                            BeginScope();

                            // Storing the value under setter.Id in the new scope before running
                            // lets the action read it as a temporary variable.
                            if (!string.IsNullOrEmpty(setter.Id))
                                EvaluateSetterId(setter, null, value, parameters);
                            
                            var reason = await action.Execute(true, false, parameters, depth + 1);
                            if (reason != null)
                                throw new ReasonException(reason);
                        }
                        finally
                        {
                            EndScope();
                        }
                    }
                }
                else
                {
                    await _actionService.Run(_gameViewModel, setter, parameters);
                }
                return;
            }

            // Property targets use the property's own arithmetic methods. The read-only check
            // applies only when the property belongs to an element. Move acts like Add, and Delete
            // returns without recording a setter id.
            var property = target as Property;
            if (property != null)
            {
                elementTarget = property.Object as ElementViewModel;
                if (elementTarget != null && elementTarget.IsReadonly)
                    return;

                switch (setter.Operation)
                {
                    case Operation.Set:
                        if (valueAsVm != null && elementTarget != null)
                        {
                            var clone = valueAsVm.Clone(elementTarget, setter.SetId.ToTarget(parameters)) as BaseViewModel;
                            property.Set(value = clone);
                            clone.Initialize();
                        }
                        else
                        {
                            property.Set(value);
                        }
                        break;

                    case Operation.Move:
                        property.Add(value);
                        break;

                    case Operation.Add:
                        if (valueAsVm != null && elementTarget != null)
                        {
                            var clone = valueAsVm.Clone(elementTarget, setter.SetId.ToTarget(parameters)) as BaseViewModel;
                            property.Add(value = clone);
                            clone.Initialize();
                        }
                        else
                        {
                            property.Add(value);
                        }
                        break;

                    case Operation.Subtract:
                        property.Subtract(value);
                        break;

                    case Operation.Multiply:
                        property.Multiply(value);
                        break;

                    case Operation.Divide:
                        property.Divide(value);
                        break;

                    case Operation.Delete:
                        property.Delete();
                        return;
                }
            }

            // Deletes a non-element view model such as an action or trigger; elements already
            // returned in their own Delete case above.
            var vm = target as BaseViewModel;
            if (vm != null && setter.Operation == Operation.Delete)
            {
                vm.Delete();
                return;
            }

            // Records the outcome under setter.Id in the top scope; when the target was a Property
            // it is passed along so arithmetic operations can act on it.
            if (!string.IsNullOrEmpty(setter.Id))
                EvaluateSetterId(setter, property, value, parameters);
        }

        /// <summary>
        /// Writes a scope variable named by setter.Id, pushing a scope when none is open. An
        /// existing variable with that id replaces the passed property. Set, or having no property
        /// at all, creates a new variable holding value in a one-element array. Add, Subtract,
        /// Multiply and Divide apply to the property that was found.
        /// </summary>
        private void EvaluateSetterId(Setter setter, Property property, object value, Dictionary<string,ParameterValue> parameters)
        {
            Dictionary<string, object> scope;
            if (!_variables.TryPeek(out scope))
                _variables.Push(scope = new Dictionary<string, object>());
            
            object existing;
            if (scope.TryGetValue(setter.Id, out existing))
            {
                property = existing as Property;
            }

            if (property == null || setter.Operation == Operation.Set)
            {
                DataType dataType;
                if (setter.DataType.HasValue)
                    dataType = setter.DataType.Value;
                else
                    dataType = (value as string) != null && (value as string).ToNullableInt(parameters) == null ? DataType.String : DataType.Integer;

                property = new Property
                {
                    Name = setter.Id,
                    DataType = dataType,
                };
                // The one-element array is the storage cell shared by the getter and setter, so
                // writes through the Property replace the stored value.
                property.Object = new object[] { value };
                property.Getter = o => ((object[])o)[0];
                property.Setter = (o, v) => ((object[])o)[0] = v;
                // The delete callback captures the scope the variable was created in, so it
                // removes the entry from that scope even if another scope is on top later.
                property.DeleteMethod = _ => scope.Remove(setter.Id);
                scope[setter.Id] = property;
                return;
            }

            switch (setter.Operation)
            {
                case Operation.Add:
                    property.Add(value);
                    break;

                case Operation.Subtract:
                    property.Subtract(value);
                    break;

                case Operation.Divide:
                    property.Divide(value);
                    break;

                case Operation.Multiply:
                    property.Multiply(value);
                    break;
            }
        }

        /// <summary>
        /// Each pass runs the setters in order. A Break whose restrictions all hold ends the loop,
        /// while a Continue whose restrictions all hold skips the remaining setters of this pass.
        /// After each pass the While's own restrictions decide whether to go on, and a While
        /// without restrictions runs exactly one pass.
        /// </summary>
        async Task ExecuteWhile(While @while, Dictionary<string,ParameterValue> parameters, int depth)
        {
            for (int i = 0; i < MaxLoop; i++)
            {
                bool shouldContinue = false;

                foreach (var s in @while.Setters)
                {
                    if (s.Operation == Operation.Break)
                    {
                        bool shouldBreak = true;

                        if (s.ShouldSerializeRestrictions())
                        {
                            foreach (var restriction in s.Restrictions)
                            {
                                if (!Evaluate(restriction, parameters))
                                {
                                    shouldBreak = false;
                                    break;
                                }
                            }
                        }

                        // A Break whose restrictions fail is skipped, and the next setter in the
                        // pass runs.
                        if (!shouldBreak)
                            continue;

                        return;
                    }

                    if (s.Operation == Operation.Continue)
                    {
                        shouldContinue = true;

                        if (s.ShouldSerializeRestrictions())
                        {
                            foreach (var restriction in s.Restrictions)
                            {
                                if (!Evaluate(restriction, parameters))
                                {
                                    shouldContinue = false;
                                    break;
                                }
                            }
                        }

                        if (!shouldContinue)
                            continue;

                        // Leaving the setter loop ends this pass early; the restriction check
                        // below still decides whether another pass follows.
                        break;
                    }
                    
                    await Execute(s, parameters, depth);
                }

                // This acts as the loop condition at the end of a pass; combined with the check in
                // Execute before the first pass, the While checks its condition before every pass.
                if (@while.ShouldSerializeRestrictions())
                {
                    foreach (var restriction in @while.Restrictions)
                    {
                        if (!Evaluate(restriction, parameters))
                            return;
                    }
                }
                else
                {
                    return;
                }
            }

            // Reached only after MaxLoop passes; the loop is abandoned after logging the path of
            // the While's parent.
            _gameViewModel.Logger.Important("While appeared to run inifinitely at path {0}, aborting infinite loop!", @while.Parent.Path);
        }

        /// <summary>
        /// Runs the setters once for each child of the element the ForEach resolves to, using the
        /// same Break and Continue rules as ExecuteWhile. A target that is not an element, or has
        /// no child collection, runs nothing.
        /// </summary>
        async Task ExecuteForEach(ForEach @foreach, Dictionary<string,ParameterValue> parameters, int depth)
        {
            // Unwrap is applied before the cast, so a target that resolves to a wrapper around an
            // element still works.
            var elementReference = @foreach.Lookup(parameters).Unwrap() as ElementViewModel;
            var elements = elementReference?._elements;
            if (elements != null)
            {
                // Iterating over an array copy lets the setters add or delete children without
                // disturbing the enumeration.
                foreach (var element in elements.ToArray())
                {
                    bool shouldContinue = false;

                    // Re-parenting the setters to the current child makes relative targets such as
                    // This resolve to the item being visited.
                    @foreach.Setters.SetParentIfNeeded(element);

                    foreach (var s in @foreach.Setters)
                    {
                        if (s.Operation == Operation.Break)
                        {
                            bool shouldBreak = true;

                            if (s.ShouldSerializeRestrictions())
                            {
                                foreach (var restriction in s.Restrictions)
                                {
                                    if (!Evaluate(restriction, parameters))
                                    {
                                        shouldBreak = false;
                                        break;
                                    }
                                }
                            }

                            if (!shouldBreak)
                                continue;

                            return;
                        }

                        if (s.Operation == Operation.Continue)
                        {
                            shouldContinue = true;

                            if (s.ShouldSerializeRestrictions())
                            {
                                foreach (var restriction in s.Restrictions)
                                {
                                    if (!Evaluate(restriction, parameters))
                                    {
                                        shouldContinue = false;
                                        break;
                                    }
                                }
                            }

                            if (!shouldContinue)
                                continue;

                            break;
                        }
                        
                        await Execute(s, parameters, depth);
                    }

                    // The ForEach's restrictions are checked after each child, and a failing one
                    // stops the remaining children.
                    if (@foreach.ShouldSerializeRestrictions())
                    {
                        foreach (var restriction in @foreach.Restrictions)
                        {
                            if (!Evaluate(restriction, parameters))
                                return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges the content of the element named by Inherits into this element once, guarded by
        /// IsInheritsCalculated. The ancestor is found from the game root and cached by name. An
        /// element that inherits from itself, or from a name that cannot be found, is only marked
        /// as calculated.
        /// </summary>
        public void CalculateInheritance(Element element)
        {
            if (!element.IsInheritsCalculated)
            {
                if (string.IsNullOrEmpty(element.Inherits))
                {
                    element.IsInheritsCalculated = true;
                    return;
                }

                Element ancestor;
                // The cache is shared across elements, so every element inheriting the same name
                // reuses one search result.
                if (!_inheritanceCache.TryGetValue(element.Inherits, out ancestor))
                    _inheritanceCache[element.Inherits] = ancestor = FindElement(_gameViewModel.Root, element.Inherits);

                if (element != ancestor && ancestor != null)
                    RecurseElementsForInheritance(element, ancestor);
                
                element.IsInheritsCalculated = true;
            }
        }

        /// <summary>
        /// Resolves the ancestor's own inheritance first, so chains fill from the top: if C
        /// inherits B and B inherits A, B holds A's content before C copies from B. Missing Value,
        /// DataType and default DisplayFormat are filled from the ancestor. Actions, triggers and
        /// child elements the element lacks are prepended, and children with matching ids are
        /// merged recursively.
        /// </summary>
        private void RecurseElementsForInheritance(Element element, Element ancestor)
        {
            if (!ancestor.IsInheritsCalculated)
                CalculateInheritance(ancestor);

            // The ancestor's value goes through CloneIfNeeded so the two elements do not share one
            // mutable value.
            if (element.Value == null)
                element.Value = ancestor.Value.CloneIfNeeded();

            if (element.DataType == null)
                element.DataType = ancestor.DataType;

            if (element.DisplayFormat == StateDisplayFormat.Default)
                element.DisplayFormat = ancestor.DisplayFormat;

            // Walking backward and inserting at 0 keeps the ancestor's order ahead of the
            // element's own: ancestor actions a, b plus element action c give a, b, c. Actions
            // whose id the element already has are not copied.
            for (int i = ancestor.Actions.Count - 1; i >= 0; i--)
            {
                var ancestorAction = ancestor.Actions[i];
                if (!element.Actions.Select(a => a.Id).Contains(ancestorAction.Id))
                    element.Actions.Insert(0, ancestorAction.Clone() as Action);
            }

            for (int i = ancestor.Triggers.Count - 1; i >= 0; i--)
            {
                var ancestorTrigger = ancestor.Triggers[i];
                // Triggers with an empty id are always copied, while an id the element already has
                // blocks the ancestor's trigger.
                if (!string.IsNullOrEmpty(ancestorTrigger.Id) && (element.Triggers.Select(t => t.Id).Contains(ancestorTrigger.Id)))
                    continue;
                element.Triggers.Insert(0, ancestorTrigger.Clone() as Trigger);
            }

            for (int i = ancestor.Elements.Count - 1; i >= 0; i--)
            {
                var ancestorChild = ancestor.Elements[i];
                // Children are matched by id; a missing child is cloned using the element's
                // IsReadonly flag, and an existing one inherits recursively from its counterpart.
                var child = element.Elements.FirstOrDefault(e => e.Id == ancestorChild.Id);
                if (child == null)
                    element.Elements.Insert(0, ancestorChild.Clone(element.IsReadonly));
                else
                    RecurseElementsForInheritance(child, ancestorChild);
            }
        }

        /// <summary>
        /// Splits a dotted path and searches from root; a null path finds nothing.
        /// </summary>
        internal Element FindElement(Element root, string id)
        {
            if (id == null) return null;
            return FindElement(root, id.Split('.'), 0);
        }

        /// <summary>
        /// While no segment is matched (index 0), the search descends through every child
        /// depth-first. Once a node's id matches the current segment, only children whose id equals
        /// the next segment are followed. For "Shop.Sword" the first Shop found anywhere wins, and
        /// Sword must be its direct child. Each matched node has its inheritance calculated first,
        /// so inherited children are visible to the search.
        /// </summary>
        private Element FindElement(Element root, string[] ids, int index)
        {
            if (index < ids.Length)
            {
                string id = ids[index];
                if (root.Id == id)
                {
                    CalculateInheritance(root);

                    if (index == ids.Length - 1)
                        return root;

                    id = ids[++index];
                }

                // ShouldSerializeElements is checked before reading _elements, so a node without
                // children ends this branch with null.
                if (root.ShouldSerializeElements()) for (int i = 0; i < root._elements.Count; i++)
                {
                    var e = root._elements[i];
                    if (index == 0 || e.Id == id)
                    {
                        var result = FindElement(e, ids, index);
                        if (result != null)
                            return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Finds an action by dotted path, where the last segment names the action and earlier
        /// segments name elements.
        /// </summary>
        internal Action FindAction(Element root, string id)
        {
            if (id == null) return null;
            return FindAction(root, id.Split('.'), 0);
        }

        /// <summary>
        /// When the final segment is reached, only the current element's actions are searched. A
        /// one-segment id such as "Buy" therefore checks only the root's actions. A path whose
        /// final segment matches an element id returns null.
        /// </summary>
        private Action FindAction(Element root, string[] ids, int index)
        {
            if (root == null)
                root = _gameViewModel.Root;

            if (index < ids.Length)
            {
                string id = ids[index];
                // A matched element advances to the next segment after its inheritance is
                // calculated, so inherited actions can be found.
                if (root.Id == id)
                {
                    CalculateInheritance(root);

                    if (index == ids.Length - 1)
                        return null;

                    id = ids[++index];
                }

                if (index == ids.Length - 1)
                {
                    if (root.ShouldSerializeActions())
                        for (int i = 0; i < root._actions.Count; i++)
                    {
                        var t = root._actions[i];
                        if (t.Id == id)
                            return t;
                    }

                    return null;
                }

                if (root.ShouldSerializeElements()) for (int i = 0; i < root._elements.Count; i++)
                {
                    var e = root._elements[i];
                    if (index == 0 || e.Id == id)
                    {
                        var result = FindAction(e, ids, index);
                        if (result != null)
                            return result;
                    }
                }
            }

            return null;
        }

        internal Trigger FindTrigger(Element root, string id)
        {
            if (id == null) return null;
            return FindTrigger(root, id.Split('.'), 0);
        }

        /// <summary>
        /// Same path rules as FindAction, but the final segment is looked up in the triggers of the
        /// element reached.
        /// </summary>
        private Trigger FindTrigger(Element root, string[] ids, int index)
        {
            if (root == null)
                root = _gameViewModel.Root;

            if (index < ids.Length)
            {
                string id = ids[index];
                if (root.Id == id)
                {
                    CalculateInheritance(root);

                    if (index == ids.Length - 1)
                        return null;

                    id = ids[++index];
                }

                if (index == ids.Length - 1)
                {
                    if (root.ShouldSerializeTriggers())
                        for (int i = 0; i < root._triggers.Count; i++)
                    {
                        var t = root._triggers[i];
                        if (t.Id == id)
                            return t;
                    }

                    return null;
                }

                if (root.ShouldSerializeElements()) for (int i = 0; i < root._elements.Count; i++)
                {
                    var e = root._elements[i];
                    if (index == 0 || e.Id == id)
                    {
                        var result = FindTrigger(e, ids, index);
                        if (result != null)
                            return result;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Walks the element tree from the root and calls back once for each aggregated element
        /// with its target.
        /// </summary>
        public void EnumerateAggregators(Action<ElementViewModel, ElementViewModel> callback)
        {
            RecurseAggregators(_gameViewModel.RootElement, callback);
        }

        /// <summary>
        /// Children with an AggegratorId and a non-empty string Value are paired with the element
        /// that id resolves to; those children are not descended into, while all others are
        /// searched recursively. Callbacks for a level run only after that level's enumeration
        /// ends, so deeper levels report first.
        /// </summary>
        private void RecurseAggregators(ElementViewModel element, Action<ElementViewModel, ElementViewModel> callback)
        {
            if(element._elements != null)
            {
                var aggregators = new List<Tuple<ElementViewModel, ElementViewModel>>();

                foreach (var e in element._elements)
                {
                    if (e.State.AggegratorId != null && !string.IsNullOrEmpty(e.Value as string))
                    {
                        // The aggregator id resolves from the root with the game's parameters; an
                        // id that does not resolve to an element is skipped.
                        var target = _gameViewModel.Resolver.Lookup<ElementViewModel>(e.State.AggegratorId);
                        if (target != null)
                        {
                            aggregators.Add(new Tuple<ElementViewModel, ElementViewModel>(target, e));
                        }
                    }
                    else
                    {
                        RecurseAggregators(e, callback);
                    }
                }

                foreach (var result in aggregators)
                    callback(result.Item1, result.Item2);
            }
        }
    }
}
