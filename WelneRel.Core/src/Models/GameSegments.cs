/*
 * Splits a game's element tree into per-segment copies. For each index from 0 to Game.MaxSegments
 * minus one, and then for the aggregator index 999, Split clones the root and Visit prunes the
 * copy. Elements tagged with a known segment whose Min..Max range excludes the index are removed,
 * and aggregator elements are emptied in every tree but the aggregator one. Results are yielded
 * lazily as (index, root) pairs.
 */
namespace WelneRel.Core.Models
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class GameSegments
	{
		public const int AggregatorSegment = 999;

		public static IEnumerable<Tuple<int, Element>> Split(Game game, bool keepSegmentNames = false)
		{
			for (var i = 0; i < Game.MaxSegments; i++)
			{
				var segmentRoot = (Element)game.RootElement.Clone();
				Visit(i, game, segmentRoot, null, keepSegmentNames);
				yield return Tuple.Create(i, segmentRoot);
			}

			var aggRoot = (Element)game.RootElement.Clone();
			Visit(AggregatorSegment, game, aggRoot, null, keepSegmentNames);
			yield return Tuple.Create(AggregatorSegment, aggRoot);
		}

		internal static void Visit(int index, Game game, Element element, Element parent, bool keepSegmentNames = false)
		{
			var segmentName = element.Segment;
			
			// The root, which has no parent, is never pruned. A segment name not found in
			// game.Segments leaves the element in place.
			if (!string.IsNullOrEmpty(segmentName) && parent != null)
			{
				if (!keepSegmentNames)
				{
					element.Segment = null;
				}

				var segments = game.Segments.Where(s => s.Id == segmentName).ToArray();

				if (segments.Length > 0)
				{
					// The aggregator tree keeps the segment elements of index 0. For example, a
					// segment with Min 0 and Max 2 stays in trees 0, 1, 2 and 999.
					var i = index == AggregatorSegment ? 0 : index;

					var inSegment = false;
					foreach (var segment in segments)
					{
						if (segment.Min <= i && i <= segment.Max)
						{
							inSegment = true;
							break;
						}
					}

					if (!inSegment)
					{
						parent.Elements.Remove(element);
						return;
					}
				}
			}
			else if (element.IsAggregator && index != AggregatorSegment)
			{
				element.Elements = null;
				element.Actions = null;
				element.Triggers = null;
				return;
			}

			if (element.Elements != null)
			{
				// Iterates over a copy because Visit may remove the child from element.Elements.
				foreach (var child in element.Elements.ToArray())
					Visit(index, game, child, element, keepSegmentNames);
			}
		}
	}
}
