/*
 * Records, as a Change tree, what changes beneath one element view model. The constructor
 * subscribes to global TriggerMessage and DeleteMessage traffic. Each message key is filtered to
 * paths under the element, split on dots, and walked down the tree, creating nodes as needed, and
 * the last segment is stored as a property value or as a delete. GetFullState instead snapshots
 * all current children. HasChanges flags that something was recorded, and Dispose must be called
 * to drop both subscriptions.
 */
namespace WelneRel.Core.Models
{
	using System;
	using System.Collections.Generic;
	using ViewModels;

	public class ElementWatcher : IDisposable
	{
		readonly ElementViewModel _element;
		/// <summary>
		/// The element path plus a trailing dot, so a sibling whose path only starts with the same
		/// text is not matched. For example, Path "A.B" gives "A.B.", which rejects the key
		/// "A.BC.Value".
		/// </summary>
		readonly string _filter;
		object _triggerHandle;
		object _deleteHandle;

		public bool HasChanges
		{
			get;
			private set;
		}

		public Change Change
		{
			get;
			private set;
		}

		public ElementWatcher(ElementViewModel element)
		{
			_element = element;

			_triggerHandle = _element.Game.Messenger.GlobalSubscribe<TriggerMessage>(OnTrigger);
			_deleteHandle = _element.Game.Messenger.GlobalSubscribe<DeleteMessage>(OnDelete);

			// Root node of the tree. Only Id is set here, and Values and Elements start null until
			// an update or snapshot fills them.
			Change = new Change { Id = _element.Id };

			var resource = _element as ResourceViewModel;
			if (resource != null)
			{
				Change.ElementType = ChangeElementType.Resource;
			}

			_filter = _element.Path + ".";
		}

		/// <summary>
		/// Marks the root as full state, then appends a node for every current child. Nodes created
		/// later copy IsFullState from their parent.
		/// </summary>
		public void GetFullState()
		{
			Change.IsFullState = true;

			if (_element._elements != null)
			{
				foreach (ElementViewModel child in _element._elements)
					NewElement(Change, child);
			}
		}

		public void Dispose()
		{
			if (_triggerHandle != null)
			{
				_element.Game.Messenger.Unsubscribe(_triggerHandle);
				_triggerHandle = null;
			}
			if (_deleteHandle != null)
			{
				_element.Game.Messenger.Unsubscribe(_deleteHandle);
				_deleteHandle = null;
			}
		}

		void OnTrigger(string key, TriggerMessage message)
		{
			Update(message.Target, key, message.Value);
		}

		private void OnDelete(string key, DeleteMessage message)
		{
			Update(message.Target, key, null, ChangeType.Delete);
		}

		void Update(BaseViewModel target, string key, object value, ChangeType type = ChangeType.Change)
		{
			if (!key.StartsWith(_filter))
				return;

			if (target == null)
				return;

			// For changes, only keys ending in Value, Elements, Min or Max are recorded; a delete
			// passes whatever its ending.
			if (!key.EndsWith(".Value") && !key.EndsWith(".Elements")
				&& !key.EndsWith(".Min") && !key.EndsWith(".Max") && type != ChangeType.Delete)
				return;

			// With the filter "A.B.", the key "A.B.C.Value" gives the path ["C", "Value"].
			string[] path = key.Substring(_filter.Length).Split(new[] { '.' });

			Change changed = Change;
			Change rpcChild;

			for (int i=0; i<path.Length; i++)
			{
				string id = path[i];
				var isLast = i == path.Length - 1;
				var isBeforeLast = i == path.Length - 2;

				rpcChild = null;

				// A key ending in Elements means a child was added, so a full node for it is
				// appended here. The walk stops even when the value is not an element view model.
				if (isLast && id == "Elements")
				{
					var element = value as ElementViewModel;
					if (element != null)
					{
						NewElement(changed, element);
						HasChanges = true;
					}
					return;
				}

				List<Change> collection;
				// The last segment of a change names a property and goes into Values. Earlier
				// segments, and the last segment of a delete, name elements and go into Elements.
				if (isLast && type != ChangeType.Delete)
				{
					if (changed.Values == null)
					{
						changed.Values = new List<Change>(0);
					}
					collection = changed.Values;
				}
				else
				{
					if (changed.Elements == null)
					{
						changed.Elements = new List<Change>(0);
					}
					collection = changed.Elements;
				}

				// Linear search by Id, so repeated messages for the same path update one node
				// instead of adding duplicates.
				for (int j = 0; j < collection.Count; j++)
				{
					rpcChild = collection[j];
					if (rpcChild.Id == id)
						break;

					rpcChild = null;
				}
				
				if (rpcChild == null)
				{
					rpcChild = new Change { Id = id, IsFullState = changed.IsFullState };
					collection.Add(rpcChild);
				}

				// The segment before the last is the element that owns the property, so it is
				// marked Resource when the message target is a resource.
				if (isBeforeLast)
				{
					if (target is ResourceViewModel)
					{
						rpcChild.ElementType = ChangeElementType.Resource;
					}
				}

				if (isLast)
				{
					rpcChild.Type = type;
					rpcChild.Value = value;
					if (type == ChangeType.Delete)
					{
						// A deleted node drops the children and values gathered for it so far.
						rpcChild.Elements = rpcChild.Values = null;
					}
					HasChanges = true;
				}

				changed = rpcChild;
			}
		}

		/// <summary>
		/// Appends a node with the element's current state to parent. Optional values are added
		/// only when set (not None or null), and Min and Max only for resources. It then recurses
		/// into every child, so a whole subtree is captured.
		/// </summary>
		void NewElement(Change parent, ElementViewModel element)
		{
			var el = new Change { Id = element.Id, Values = new List<Change>(0), IsFullState = parent.IsFullState };
			if (parent.Elements == null)
				parent.Elements = new List<Change>(1);
			parent.Elements.Add(el);

			ElementState elState = element.State;

			if (elState.AggegratorId != null)
				el.Values.Add(new Change { Id = "AggegratorId", Value = elState.AggegratorId, IsFullState = parent.IsFullState });

			if (elState.DataType != DataType.None)
				el.Values.Add(new Change { Id = "DataType", Value = elState.DataType, IsFullState = parent.IsFullState });

			if (elState.DisplayFormat != DisplayFormat.None)
				el.Values.Add(new Change { Id = "DisplayFormat", Value = elState.DisplayFormat, IsFullState = parent.IsFullState });

			if (element.Value != null)
				el.Values.Add(new Change { Id = "Value", Value = element.Value, IsFullState = parent.IsFullState });

			var resource = element as ResourceViewModel;
			if (resource != null)
			{
				el.ElementType = ChangeElementType.Resource;
				if (resource.Min != null)
					el.Values.Add(new Change { Id = "Min", Value = resource.Min, IsFullState = parent.IsFullState });

				if (resource.Max != null)
					el.Values.Add(new Change { Id = "Max", Value = resource.Max, IsFullState = parent.IsFullState });
			}

			if (element._elements != null)
			{
				foreach (ElementViewModel child in element._elements)
					NewElement(el, child);
			}
		}
	}
}
