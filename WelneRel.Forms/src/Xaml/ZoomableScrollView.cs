/*
 * Scales the scroll content from its top-left corner, clamped to the zoom range, whenever a zoom
 * property changes or content is added. Scroll positions live in a static dictionary shared by
 * every instance: Save writes the current one under SettingsId, and setting SettingsId copies a
 * stored one into CurrentScrollX/Y without scrolling. Locking only toggles InputTransparent.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A scroll view whose content is zoomed by CurrentZoom, held between MinimumZoom and
	/// MaximumZoom. LockScrollView stops the user from scrolling or zooming. Save keeps the scroll
	/// position under SettingsId, so a later view with that id starts where this one was left.
	/// </summary>
	public class ZoomableScrollView : ScrollView
	{
		/// <summary>
		/// Static, so it lasts for the whole process and is shared by all instances; entries are
		/// never removed, and a later Save under the same id overwrites the earlier one.
		/// </summary>
		private static readonly Dictionary<string, Point> _savedPositions = new Dictionary<string, Point>();

		public static readonly BindableProperty SettingsIdProperty = BindableProperty.Create(nameof(SettingsId), typeof(string), typeof(ZoomableScrollView), null, propertyChanged: OnSettingsIdChanged);
		public static readonly BindableProperty AutoZoomProperty = BindableProperty.Create(nameof(AutoZoom), typeof(bool), typeof(ZoomableScrollView), false);
		public static readonly BindableProperty CurrentZoomProperty = BindableProperty.Create(nameof(CurrentZoom), typeof(double), typeof(ZoomableScrollView), 1d, propertyChanged: OnZoomChanged);
		public static readonly BindableProperty MinimumZoomProperty = BindableProperty.Create(nameof(MinimumZoom), typeof(double), typeof(ZoomableScrollView), 1d, propertyChanged: OnZoomChanged);
		public static readonly BindableProperty MaximumZoomProperty = BindableProperty.Create(nameof(MaximumZoom), typeof(double), typeof(ZoomableScrollView), 1d, propertyChanged: OnZoomChanged);
		public static readonly BindableProperty LockScrollViewProperty = BindableProperty.Create(nameof(LockScrollView), typeof(bool), typeof(ZoomableScrollView), false, propertyChanged: OnLockChanged);

		public string SettingsId { get { return (string)GetValue(SettingsIdProperty); } set { SetValue(SettingsIdProperty, value); } }
		public bool AutoZoom { get { return (bool)GetValue(AutoZoomProperty); } set { SetValue(AutoZoomProperty, value); } }
		public double CurrentZoom { get { return (double)GetValue(CurrentZoomProperty); } set { SetValue(CurrentZoomProperty, value); } }
		public double MinimumZoom { get { return (double)GetValue(MinimumZoomProperty); } set { SetValue(MinimumZoomProperty, value); } }
		public double MaximumZoom { get { return (double)GetValue(MaximumZoomProperty); } set { SetValue(MaximumZoomProperty, value); } }
		public bool LockScrollView { get { return (bool)GetValue(LockScrollViewProperty); } set { SetValue(LockScrollViewProperty, value); } }

		/// <summary>
		/// The position saved under SettingsId, 0 when none was saved.
		/// </summary>
		public double CurrentScrollX { get; private set; }
		public double CurrentScrollY { get; private set; }

		public void Save()
		{
			CurrentScrollX = ScrollX;
			CurrentScrollY = ScrollY;
			// CurrentScrollX/Y are updated even without a SettingsId, but only a non-null id
			// reaches the shared dictionary.
			if (SettingsId != null)
				_savedPositions[SettingsId] = new Point(ScrollX, ScrollY);
		}

		protected override void OnChildAdded(Element child)
		{
			base.OnChildAdded(child);
			// The zoom callbacks return early while Content is null, so the scale is applied again
			// once content arrives.
			ApplyZoom();
		}

		private void ApplyZoom()
		{
			if (Content == null)
				return;

			// A 0,0 anchor makes the content grow right and down from its origin, keeping its
			// top-left corner in place.
			Content.AnchorX = 0;
			Content.AnchorY = 0;
			// MinimumZoom wins when MaximumZoom is below it: Min 1, Max 3, Current 5 gives
			// min(3,5) = 3, then max(1,3) = 3, while Min 2, Max 1 gives an upper bound of 2 and a
			// scale of 2.
			Content.Scale = Math.Max(MinimumZoom, Math.Min(Math.Max(MinimumZoom, MaximumZoom), CurrentZoom));
		}

		private static void OnZoomChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ZoomableScrollView)bindable).ApplyZoom();
		}

		private static void OnLockChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((ZoomableScrollView)bindable).InputTransparent = (bool)newValue;
		}

		private static void OnSettingsIdChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var view = (ZoomableScrollView)bindable;
			// An id with no saved entry leaves CurrentScrollX/Y as they were.
			if (newValue is string id && _savedPositions.TryGetValue(id, out var position))
			{
				view.CurrentScrollX = position.X;
				view.CurrentScrollY = position.Y;
			}
		}
	}
}
