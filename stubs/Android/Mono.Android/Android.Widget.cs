// Stand-in for Mono.Android (the Android host), written for this project: Android.Widget.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
	/// <summary>Lays each child over the whole frame.</summary>
	[Register ("android/widget/FrameLayout", DoNotGenerateAcw = true)]
	public class FrameLayout : ViewGroup
	{
		public FrameLayout (Context context) : base (context) { }
		public FrameLayout (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected FrameLayout (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			// Android places each child by its measured size, gravity and margins; here all three
			// are ignored.
			for (var i = 0; i < ChildCount; i++)
				GetChildAt (i).Layout (0, 0, r - l, b - t);
		}
	}

	public enum LayoutRules
	{
		CenterVertical = 15,
	}

	[Register ("android/widget/RelativeLayout", DoNotGenerateAcw = true)]
	public class RelativeLayout : FrameLayout
	{
		public RelativeLayout (Context context) : base (context) { }

		public new class LayoutParams : MarginLayoutParams
		{
			public LayoutParams (int w, int h) : base (w, h) { }

			public bool AlignWithParent { get; set; }

			/// <summary>
			/// Rules are dropped, so a RelativeLayout lays out as a FrameLayout.
			/// </summary>
			public virtual void AddRule (LayoutRules verb) { }
		}
	}

	[Register ("android/widget/TextView", DoNotGenerateAcw = true)]
	public class TextView : View
	{
		Java.Lang.ICharSequence _text;

		public TextView (Context context) : base (context) { }
		public TextView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected TextView (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public Java.Lang.ICharSequence TextFormatted { get => _text; set => _text = value; }
		public string Text { get => _text?.ToString () ?? ""; set => _text = new Java.Lang.String (value ?? ""); }
		public virtual float LetterSpacing { get; set; }

		/// <summary>
		/// Both setters ignore their arguments.
		/// </summary>
		public virtual void SetTextColor (Color color) { }
		public virtual void SetTextSize (ComplexUnitType unit, float size) { }
	}

	[Register ("android/widget/Button", DoNotGenerateAcw = true)]
	public class Button : TextView
	{
		public Button (Context context) : base (context) { }
		protected Button (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("android/widget/EditText", DoNotGenerateAcw = true)]
	public class EditText : TextView
	{
		public EditText (Context context) : base (context) { }
		protected EditText (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("android/widget/ImageView", DoNotGenerateAcw = true)]
	public class ImageView : View
	{
		public ImageView (Context context) : base (context) { }
		public ImageView (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected ImageView (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public virtual Drawable Drawable { get; private set; }

		public virtual void SetImageBitmap (Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable (Context.Resources, bm);
		/// <summary>
		/// The filter is ignored.
		/// </summary>
		public void SetColorFilter (Color color) { }

		public sealed class ScaleType : Java.Lang.Object
		{
			ScaleType () { }
			public static ScaleType CenterCrop { get; } = new ScaleType ();
			public static ScaleType FitCenter { get; } = new ScaleType ();
			public static ScaleType FitXy { get; } = new ScaleType ();
		}
	}

	[Register ("android/widget/ImageButton", DoNotGenerateAcw = true)]
	public class ImageButton : ImageView
	{
		public ImageButton (Context context) : base (context) { }
		public ImageButton (Context context, IAttributeSet attrs) : base (context, attrs) { }
		protected ImageButton (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("android/widget/ProgressBar", DoNotGenerateAcw = true)]
	public class ProgressBar : View
	{
		public ProgressBar (Context context) : base (context) { }
		protected ProgressBar (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public virtual Drawable ProgressDrawable { get; set; }
		/// <summary>
		/// Not clamped to 0..Max, unlike Android.
		/// </summary>
		public virtual int Progress { get; set; }
		public virtual int Max { get; set; } = 100;
	}

	[Register ("android/widget/AbsSeekBar", DoNotGenerateAcw = true)]
	public abstract class AbsSeekBar : ProgressBar
	{
		protected AbsSeekBar (Context context) : base (context) { }
		protected AbsSeekBar (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public virtual void SetThumb (Drawable thumb) { }
	}

	[Register ("android/widget/SeekBar", DoNotGenerateAcw = true)]
	public class SeekBar : AbsSeekBar
	{
		public SeekBar (Context context) : base (context) { }
		protected SeekBar (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public interface IAdapter : IJavaObject
	{
		int Count { get; }
		Java.Lang.Object GetItem (int position);
		long GetItemId (int position);
		int GetItemViewType (int position);
		View GetView (int position, View convertView, ViewGroup parent);
		int ViewTypeCount { get; }
	}

	public interface IListAdapter : IAdapter
	{
	}

	[Register ("android/widget/BaseAdapter", DoNotGenerateAcw = true)]
	public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
	{
		internal event Action DataSetChanged;

		protected BaseAdapter () { }
		protected BaseAdapter (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public abstract int Count { get; }
		public abstract Java.Lang.Object GetItem (int position);
		public abstract long GetItemId (int position);
		public abstract View GetView (int position, View convertView, ViewGroup parent);
		public virtual int GetItemViewType (int position) => 0;
		public virtual int ViewTypeCount => 1;

		public virtual void NotifyDataSetChanged () => DataSetChanged?.Invoke ();
		/// <summary>
		/// Treated the same as a change, so the rows are rebuilt.
		/// </summary>
		public virtual void NotifyDataSetInvalidated () => DataSetChanged?.Invoke ();
	}

	public abstract class BaseAdapter<T> : BaseAdapter
	{
		public abstract T this [int position] { get; }

		public override Java.Lang.Object GetItem (int position) => this [position] as Java.Lang.Object;
	}

	[Register ("android/widget/AdapterView", DoNotGenerateAcw = true)]
	public abstract class AdapterView : ViewGroup
	{
		protected AdapterView (Context context) : base (context) { }
		protected AdapterView (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public enum TranscriptMode
	{
		Disabled = 0,
		Normal = 1,
		AlwaysScroll = 2,
	}

	[Register ("android/widget/AbsListView", DoNotGenerateAcw = true)]
	public abstract class AbsListView : AdapterView
	{
		protected AbsListView (Context context) : base (context) { }
		protected AbsListView (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public virtual TranscriptMode TranscriptMode { get; set; }
		public virtual bool StackFromBottom { get; set; }
	}

	/// <summary>Shows one row view per adapter item, made through the adapter when it is set or its data changes.</summary>
	[Register ("android/widget/ListView", DoNotGenerateAcw = true)]
	public class ListView : AbsListView
	{
		readonly List<int> _rowTypes = new List<int> ();
		IListAdapter _adapter;

		public ListView (Context context) : base (context) { }
		protected ListView (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public virtual Drawable Divider { get; set; }

		public virtual IListAdapter Adapter {
			get => _adapter;
			set {
				if (_adapter is BaseAdapter old)
					old.DataSetChanged -= FillRows;
				_adapter = value;
				if (_adapter is BaseAdapter adapter)
					adapter.DataSetChanged += FillRows;
				FillRows ();
			}
		}

		/// <summary>
		/// Makes a row for every item at once, reusing only the old row at the same position when
		/// its view type matches, whereas Android makes only the visible rows and recycles them
		/// from a shared pool.
		/// </summary>
		void FillRows ()
		{
			var old = new List<View> ();
			for (var i = 0; i < ChildCount; i++)
				old.Add (GetChildAt (i));
			var oldTypes = new List<int> (_rowTypes);
			RemoveAllViews ();
			_rowTypes.Clear ();
			for (var position = 0; _adapter != null && position < _adapter.Count; position++) {
				var type = _adapter.GetItemViewType (position);
				var row = _adapter.GetView (position, position < old.Count && oldTypes [position] == type ? old [position] : null, this);
				row.Parent?.RemoveView (row);
				AddView (row);
				_rowTypes.Add (type);
			}
		}

		protected override void OnLayout (bool changed, int l, int t, int r, int b)
		{
			var top = 0;
			for (var i = 0; i < ChildCount; i++) {
				var child = GetChildAt (i);
				// Nothing here measures the rows, so a row not measured elsewhere gets height 0;
				// Android measures each row and adds dividers and scrolling.
				var height = child.MeasuredHeight;
				child.Layout (0, top, r - l, top + height);
				top += height;
			}
		}
	}

	[Register ("android/widget/VideoView", DoNotGenerateAcw = true)]
	public class VideoView : SurfaceView
	{
		public VideoView (Context context) : base (context) { }

		/// <summary>
		/// Does nothing.
		/// </summary>
		public virtual void StopPlayback () { }
	}
}
