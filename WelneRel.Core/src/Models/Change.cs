/*
 * A serializable tree of changes: each node has an Id, element child nodes in Elements, property
 * nodes in Values, and an optional Value. Clone deep-copies the whole tree. ToElement rebuilds an
 * ElementState tree from it, reading properties from the Values children by their Id and skipping
 * element children marked as Delete. The KnownType list lets DataContract serialization resolve
 * the listed runtime types when they appear in the object-typed Value field.
 */
namespace WelneRel.Core.Models
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Runtime.Serialization;
	using Extensions;

	[DataContract]
	[KnownType(typeof(NowValue))]
	[KnownType(typeof(TargetValue))]
	[KnownType(typeof(DataType))]
	[KnownType(typeof(DisplayFormat))]
	[KnownType(typeof(RandomValue))]
	[KnownType(typeof(SelfValue))]
	[KnownType(typeof(ExpressionValue))]
	[KnownType(typeof(StringValue))]
	[KnownType(typeof(ExistsValue))]
	[KnownType(typeof(AggregatorIdValue))]
	[KnownType(typeof(IsRunningOnValue))]
    [KnownType(typeof(GuidValue))]
	public class Change
	{
		[DataMember(EmitDefaultValue=false)]
		public string Id;

		[DataMember(EmitDefaultValue = false)]
		public List<Change> Elements;

		[DataMember(EmitDefaultValue = false)]
		public List<Change> Values;

		[DataMember(EmitDefaultValue = false)]
		public ChangeType Type;

		[DataMember(EmitDefaultValue = false)]
		public ChangeElementType ElementType;
		
		/// <summary>
		/// Declared as object, so serialization relies on the KnownType attributes above to rebuild
		/// its concrete type.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public object Value;

		[DataMember(EmitDefaultValue = false)]
		public bool IsFullState;

		public Change Clone()
		{
			Change target = new Change
				{
					Id = Id,
					Type = Type,
					ElementType = ElementType,
					Value = Value.CloneIfNeeded(),
					IsFullState = IsFullState
				};

			// Only non-null child lists are copied, so a null list stays null in the clone instead
			// of becoming empty, and EmitDefaultValue=false keeps it out of serialized output.
			if (Elements != null)
			{
				target.Elements = Elements.Select(c => c.Clone()).ToList();
			}
			if (Values != null)
			{
				target.Values = Values.Select(c => c.Clone()).ToList();
			}

			return target;
		}

		public ElementState ToElement()
		{
			ElementState state;
			switch (ElementType)
			{
				case ChangeElementType.Resource:
					state = new ResourceState();
					break;

				default:
					state = new ElementState();
					break;
			}
			state.Id = Id;
			if (Values != null)
			{
				foreach (var child in Values)
				{
					// Values children are matched by Id; any Id not listed here is ignored when
					// the state is rebuilt.
					switch (child.Id)
					{
						case "Value":
							state.Value = child.Value;
							break;

						case "DataType":
							state.DataType = (DataType) child.Value.ToInt();
							break;

						case "DisplayFormat":
							state.DisplayFormat = (DisplayFormat) child.Value.ToInt();
							break;

						// The cast needs ElementType to be Resource so the switch above built a
						// ResourceState; with any other ElementType it throws
						// InvalidCastException.
						case "Min":
							((ResourceState)state).Min = child.Value.ToNullableInt();
							break;

						case "Max":
							((ResourceState)state).Max = child.Value.ToNullableInt();
							break;
					}
				}
			}

			if (Elements != null)
			{
				state.Elements = new List<ElementState>(0);
				foreach (var child in Elements)
				{
					// Deleted children are left out, so a Delete node removes the element from the
					// rebuilt state, and an Elements list holding only deletes yields an empty
					// list rather than null.
					if (child.Type != ChangeType.Delete)
						state.Elements.Add(child.ToElement());
				}
			}
			return state;
		}
	}
}
