// Stand-in for Mono.Android (the Android host), written for this project: Android.Views. Views measure, lay out and route touches; drawing draws nothing.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
	[Register ("android/view/ContextThemeWrapper", DoNotGenerateAcw = true)]
	public class ContextThemeWrapper : ContextWrapper
	{
		public ContextThemeWrapper () { }
		protected ContextThemeWrapper (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public enum ViewStates
	{
		Visible = 0,
		Invisible = 4,
		Gone = 8,
	}

	public enum LayerType
	{
		None = 0,
		Software = 1,
		Hardware = 2,
	}

	[Flags]
	public enum GravityFlags
	{
		NoGravity = 0,
		Center = 17,
	}

	public enum MeasureSpecMode
	{
		Unspecified = 0,
		Exactly = 1073741824,
		AtMost = -2147483648,
	}

	public enum MotionEventActions
	{
		Down = 0,
		Up = 1,
		Move = 2,
		Cancel = 3,
	}

	[Register ("android/view/MotionEvent", DoNotGenerateAcw = true)]
	public sealed class MotionEvent : Java.Lang.Object
	{
		MotionEvent (MotionEventActions action, float x, float y) { Action = action; X = RawX = x; Y = RawY = y; }

		public MotionEventActions Action { get; }
		public float X { get; private set; }
		public float Y { get; private set; }
		public float RawX { get; }
		public float RawY { get; }

		/// <summary>A touch at screen point (x, y).</summary>
		public static MotionEvent Obtain (long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) => new MotionEvent (action, x, y);

		public void OffsetLocation (float deltaX, float deltaY) { X += deltaX; Y += deltaY; }
	}

	[Register ("android/view/View", DoNotGenerateAcw = true)]
	public class View : Java.Lang.Object
	{
		Drawable _background;

		public View (Context context) { Context = context; }
		public View (Context context, IAttributeSet attrs) : this (context) { }
		protected View (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public Context Context { get; }
		public virtual int Id { get; set; }
		public ViewGroup Parent { get; internal set; }
		public virtual Java.Lang.Object Tag { get; set; }
		public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
		public virtual ViewStates Visibility { get; set; }
		public virtual bool HorizontalScrollBarEnabled { get; set; } = true;
		public virtual bool VerticalScrollBarEnabled { get; set; } = true;
		public bool WillNotDraw { get; private set; }
		public LayerType LayerType { get; private set; }

		public virtual Drawable Background { get => _background; set => _background = value; }
		public void SetBackground (Drawable background) => Background = background;
		public virtual void SetBackgroundColor (Color color) => Background = new ColorDrawable (color);
		public virtual void SetLayerType (LayerType layerType, Paint paint) => LayerType = layerType;
		public void SetWillNotDraw (bool willNotDraw) => WillNotDraw = willNotDraw;

		// layout
		public int Left { get; private set; }
		public int Top { get; private set; }
		public int Right { get; private set; }
		public int Bottom { get; private set; }
		public virtual int Width => Right - Left;
		public virtual int Height => Bottom - Top;
		public int MeasuredWidth { get; private set; }
		public int MeasuredHeight { get; private set; }

		public void Measure (int widthMeasureSpec, int heightMeasureSpec) => OnMeasure (widthMeasureSpec, heightMeasureSpec);

		/// <summary>
		/// Takes the spec's size whatever its mode, whereas Android's default measure falls back to
		/// the suggested minimum size when the mode is Unspecified.
		/// </summary>
		protected virtual void OnMeasure (int widthMeasureSpec, int heightMeasureSpec)
			=> SetMeasuredDimension (MeasureSpec.GetSize (widthMeasureSpec), MeasureSpec.GetSize (heightMeasureSpec));

		protected void SetMeasuredDimension (int measuredWidth, int measuredHeight)
		{
			MeasuredWidth = measuredWidth;
			MeasuredHeight = measuredHeight;
		}

		public void Layout (int l, int t, int r, int b)
		{
			int oldw = Width, oldh = Height;
			var changed = l != Left || t != Top || r != Right || b != Bottom;
			Left = l; Top = t; Right = r; Bottom = b;
			if (Width != oldw || Height != oldh)
				OnSizeChanged (Width, Height, oldw, oldh);
			OnLayout (changed, l, t, r, b);
		}

		protected virtual void OnLayout (bool changed, int left, int top, int right, int bottom) { }
		protected virtual void OnSizeChanged (int w, int h, int oldw, int oldh) { }

		public void GetLocationOnScreen (int[] location)
		{
			// Sums Left and Top up the parent chain only; scroll offsets and the window's own
			// position, which Android also counts, play no part.
			int x = 0, y = 0;
			for (var view = this; view != null; view = view.Parent) {
				x += view.Left;
				y += view.Top;
			}
			location [0] = x;
			location [1] = y;
		}

		public virtual void GetWindowVisibleDisplayFrame (Rect outRect)
		{
			// Reports the whole display from DisplayMetrics, whereas Android leaves out the area
			// under the system bars.
			var metrics = Context.Resources.DisplayMetrics;
			outRect.Set (0, 0, metrics.WidthPixels, metrics.HeightPixels);
		}

		// drawing
		public virtual void Draw (Canvas canvas)
		{
			_background?.Draw (canvas);
			// Android's Draw calls OnDraw whatever WillNotDraw says; here the flag skips it.
			if (!WillNotDraw)
				OnDraw (canvas);
			DispatchDraw (canvas);
		}

		protected virtual void OnDraw (Canvas canvas) { }
		protected virtual void DispatchDraw (Canvas canvas) { }
		/// <summary>
		/// Schedules no redraw, unlike Android.
		/// </summary>
		public virtual void Invalidate () { }

		// touch
		public event EventHandler Click;
		public event EventHandler<TouchEventArgs> Touch;

		public virtual bool PerformClick ()
		{
			Click?.Invoke (this, EventArgs.Empty);
			return Click != null;
		}

		public virtual bool DispatchTouchEvent (MotionEvent e)
		{
			if (Touch != null) {
				var args = new TouchEventArgs (true, e);
				Touch (this, args);
				if (args.Handled)
					return true;
			}
			return OnTouchEvent (e);
		}

		public virtual bool OnTouchEvent (MotionEvent e)
		{
			if (Click == null)
				return false;
			// Any Up performs the click, even after the finger has left the view, which Android
			// does not count as a click.
			if (e.Action == MotionEventActions.Up)
				PerformClick ();
			return true;
		}

		public T FindViewById<T> (int id) where T : View => (FindViewTraversal (id) ?? MakeMissingView (id, typeof (T))) as T;

		private protected virtual View MakeMissingView (int id, Type type) => null;

		protected virtual View FindViewTraversal (int id) => id == Id ? this : null;

		public class TouchEventArgs : EventArgs
		{
			public TouchEventArgs (bool handled, MotionEvent e) { Handled = handled; Event = e; }

			public bool Handled { get; set; }
			public MotionEvent Event { get; }
		}

		public static class MeasureSpec
		{
			const int ModeMask = -1073741824;

			public static int MakeMeasureSpec (int size, MeasureSpecMode mode) => size & ~ModeMask | (int) mode & ModeMask;
			public static int GetSize (int measureSpec) => measureSpec & ~ModeMask;
		}
	}

	[Register ("android/view/ViewGroup", DoNotGenerateAcw = true)]
	public abstract class ViewGroup : View
	{
		readonly List<View> _children = new List<View> ();

		protected ViewGroup (Context context) : base (context) { }
		protected ViewGroup (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected ViewGroup (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public virtual int ChildCount => _children.Count;
		public virtual View GetChildAt (int index) => index >= 0 && index < _children.Count ? _children [index] : null;

		public virtual void AddView (View child) => AddView (child, -1);

		public virtual void AddView (View child, int index)
		{
			if (child.Parent != null)
				throw new Java.Lang.IllegalStateException ("The specified child already has a parent. You must call removeView() on the child's parent first.");
			child.Parent = this;
			_children.Insert (index < 0 ? _children.Count : index, child);
		}

		public virtual void AddView (View child, LayoutParams @params)
		{
			child.LayoutParameters = @params;
			AddView (child);
		}

		public virtual void RemoveView (View view)
		{
			if (_children.Remove (view))
				view.Parent = null;
		}

		public virtual void RemoveAllViews ()
		{
			foreach (var child in _children)
				child.Parent = null;
			_children.Clear ();
		}

		protected abstract override void OnLayout (bool changed, int l, int t, int r, int b);

		protected override void DispatchDraw (Canvas canvas)
		{
			foreach (var child in _children.ToArray ())
				if (child.Visibility == ViewStates.Visible)
					child.Draw (canvas);
		}

		public override bool DispatchTouchEvent (MotionEvent e)
		{
			// Every event is hit-tested on its own from the topmost child down, whereas Android
			// sends the rest of a gesture to the child that took its Down.
			for (var i = _children.Count - 1; i >= 0; i--) {
				var child = _children [i];
				if (child.Visibility != ViewStates.Visible || e.X < child.Left || e.X >= child.Right || e.Y < child.Top || e.Y >= child.Bottom)
					continue;
				e.OffsetLocation (-child.Left, -child.Top);
				var handled = child.DispatchTouchEvent (e);
				e.OffsetLocation (child.Left, child.Top);
				if (handled)
					return true;
			}
			return base.DispatchTouchEvent (e);
		}

		protected override View FindViewTraversal (int id)
		{
			if (id == Id)
				return this;
			foreach (var child in _children) {
				var found = child.FindViewById<View> (id);
				if (found != null)
					return found;
			}
			return null;
		}

		public class LayoutParams : Java.Lang.Object
		{
			public const int MatchParent = -1;

			public LayoutParams (int width, int height) { Width = width; Height = height; }

			public int Width { get; set; }
			public int Height { get; set; }
		}

		public class MarginLayoutParams : LayoutParams
		{
			public MarginLayoutParams (int width, int height) : base (width, height) { }
		}
	}

	/// <summary>The activity's window; its decor view holds the content view.</summary>
	[Register ("android/view/Window", DoNotGenerateAcw = true)]
	public class Window : Java.Lang.Object
	{
		public Window (Context context) { DecorView = new Android.Widget.FrameLayout (context); }

		public virtual View DecorView { get; }
	}

	public interface ISurfaceHolder : IJavaObject
	{
		void SetFixedSize (int width, int height);
	}

	[Register ("android/view/SurfaceView", DoNotGenerateAcw = true)]
	public class SurfaceView : View
	{
		public SurfaceView (Context context) : base (context) { Holder = new SurfaceHolder (); }

		public ISurfaceHolder Holder { get; }

		sealed class SurfaceHolder : Java.Lang.Object, ISurfaceHolder
		{
			public int Width { get; private set; }
			public int Height { get; private set; }

			public void SetFixedSize (int width, int height) { Width = width; Height = height; }
		}
	}

	/// <summary>Inflates a layout resource. The stand-in has no layout files: an inflated layout makes each view it is asked for by id.</summary>
	[Register ("android/view/LayoutInflater", DoNotGenerateAcw = true)]
	public class LayoutInflater : Java.Lang.Object
	{
		readonly Context _context;

		public LayoutInflater (Context context) { _context = context; }

		public static LayoutInflater From (Context context) => (LayoutInflater) context.GetSystemService (Context.LayoutInflaterService);

		public virtual View Inflate (int resource, ViewGroup root, bool attachToRoot)
		{
			var view = new InflatedLayout (_context) { Id = resource };
			if (root != null && attachToRoot)
				root.AddView (view);
			// Returns the new layout even when it was attached, whereas Android returns root in
			// that case.
			return view;
		}

		sealed class InflatedLayout : Android.Widget.FrameLayout
		{
			public InflatedLayout (Context context) : base (context) { }

			private protected override View MakeMissingView (int id, Type type)
			{
				// An id found nowhere gives a new view of the asked type, made with its Context
				// constructor and added here; Android returns null.
				var view = (View) Activator.CreateInstance (type, Context);
				view.Id = id;
				AddView (view);
				return view;
			}
		}
	}
}
