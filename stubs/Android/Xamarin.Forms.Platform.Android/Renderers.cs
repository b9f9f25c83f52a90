// Stand-in for Xamarin.Forms.Platform.Android (XF 5), written for this project: the renderer bases. SetElement raises OnElementChanged and the element's property changes reach OnElementPropertyChanged; the native controls are the Mono.Android stand-in's views.
using System;
using System.ComponentModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using AView = Android.Views.View;

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs (TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement NewElement { get; }
		public TElement OldElement { get; }
	}

	public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
	{
		public VisualElementChangedEventArgs (VisualElement oldElement, VisualElement newElement) : base (oldElement, newElement) { }
	}

	public interface IVisualElementRenderer : IRegisterable, IDisposable
	{
		VisualElement Element { get; }
		AView View { get; }
		ViewGroup ViewGroup { get; }
		event EventHandler<VisualElementChangedEventArgs> ElementChanged;
		event EventHandler<PropertyChangedEventArgs> ElementPropertyChanged;
		void SetElement (VisualElement element);
	}

	public class FormsViewGroup : ViewGroup
	{
		public FormsViewGroup (Context context) : base (context) { }

		protected override void OnLayout (bool changed, int l, int t, int r, int b) { }
	}

	public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer where TElement : VisualElement
	{
		EventHandler<VisualElementChangedEventArgs> _visualElementChanged;

		protected VisualElementRenderer (Context context) : base (context) { }
		[Obsolete ("Use VisualElementRenderer(Context) instead.")]
		protected VisualElementRenderer () : this (Forms.Context) { }

		public TElement Element { get; private set; }
		/// <summary>
		/// Nothing reads this in the stub, while in Xamarin.Forms true makes the renderer create
		/// renderers for the element's children and add them.
		/// </summary>
		protected bool AutoPackage { get; set; } = true;

		public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;
		public event EventHandler<PropertyChangedEventArgs> ElementPropertyChanged;

		public void SetElement (TElement element)
		{
			var oldElement = Element;
			if (oldElement != null)
				oldElement.PropertyChanged -= HandlePropertyChanged;
			Element = element;
			if (element != null)
				element.PropertyChanged += HandlePropertyChanged;
			OnElementChanged (new ElementChangedEventArgs<TElement> (oldElement, element));
		}

		void HandlePropertyChanged (object sender, PropertyChangedEventArgs e) => OnElementPropertyChanged (sender, e);

		protected virtual void OnElementChanged (ElementChangedEventArgs<TElement> e)
		{
			_visualElementChanged?.Invoke (this, new VisualElementChangedEventArgs (e.OldElement, e.NewElement));
			ElementChanged?.Invoke (this, e);
		}

		protected virtual void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e) => ElementPropertyChanged?.Invoke (this, e);

		protected override void Dispose (bool disposing)
		{
			if (disposing && Element != null) {
				Element.PropertyChanged -= HandlePropertyChanged;
				if (Platform.GetRenderer (Element) == this)
					Platform.SetRenderer (Element, null);
				Element = null;
			}
			base.Dispose (disposing);
		}

		VisualElement IVisualElementRenderer.Element => Element;
		AView IVisualElementRenderer.View => this;
		ViewGroup IVisualElementRenderer.ViewGroup => this;
		void IVisualElementRenderer.SetElement (VisualElement element) => SetElement ((TElement) element);

		event EventHandler<VisualElementChangedEventArgs> IVisualElementRenderer.ElementChanged {
			add => _visualElementChanged += value;
			remove => _visualElementChanged -= value;
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : AView
	{
		protected ViewRenderer (Context context) : base (context) { }
		[Obsolete ("Use ViewRenderer(Context) instead.")]
		protected ViewRenderer () { }

		public TNativeView Control { get; private set; }

		protected virtual TNativeView CreateNativeControl () => default (TNativeView);

		protected void SetNativeControl (TNativeView control)
		{
			if (Control != null)
				RemoveView (Control);
			Control = control;
			if (control != null)
				AddView (control);
		}

		/// <summary>The native control fills the renderer.</summary>
		protected override void OnLayout (bool changed, int l, int t, int r, int b) => Control?.Layout (0, 0, r - l, b - t);

		protected override void Dispose (bool disposing)
		{
			if (disposing && Control != null) {
				RemoveView (Control);
				Control.Dispose ();
				Control = null;
			}
			base.Dispose (disposing);
		}
	}

	public class LabelRenderer : ViewRenderer<Label, TextView>
	{
		public LabelRenderer (Context context) : base (context) { }
		[Obsolete ("Use LabelRenderer(Context) instead.")]
		public LabelRenderer () { }

		protected override TextView CreateNativeControl () => new TextView (Context);

		protected override void OnElementChanged (ElementChangedEventArgs<Label> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement == null)
				return;
			if (Control == null)
				SetNativeControl (CreateNativeControl ());
			Update (null);
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			if (Control != null && Element != null)
				Update (e.PropertyName);
		}

		void Update (string property)
		{
			if (property == null || property == Label.TextProperty.PropertyName)
				Control.Text = Element.Text;
			// Going back to Color.Default leaves the last colour on the TextView here, while
			// Xamarin.Forms restores the view's default text colour. Font family, alignment and
			// line breaking are not applied at all in this stub.
			if ((property == null || property == Label.TextColorProperty.PropertyName) && Element.TextColor != Color.Default)
				Control.SetTextColor (Element.TextColor.ToAndroid ());
			if (property == null || property == Label.FontSizeProperty.PropertyName)
				Control.SetTextSize (global::Android.Util.ComplexUnitType.Sp, (float) Element.FontSize);
		}
	}

	public class ImageRenderer : ViewRenderer<Image, ImageView>
	{
		public ImageRenderer (Context context) : base (context) { }
		[Obsolete ("Use ImageRenderer(Context) instead.")]
		public ImageRenderer () { }

		protected override ImageView CreateNativeControl () => new ImageView (Context);

		/// <summary>
		/// The native ImageView is made, but Image.Source is never loaded into it, unlike
		/// Xamarin.Forms.
		/// </summary>
		protected override void OnElementChanged (ElementChangedEventArgs<Image> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement != null && Control == null)
				SetNativeControl (CreateNativeControl ());
		}
	}

	public class SliderRenderer : ViewRenderer<Slider, SeekBar>
	{
		const int Steps = 1000;

		public SliderRenderer (Context context) : base (context) { }
		[Obsolete ("Use SliderRenderer(Context) instead.")]
		public SliderRenderer () { }

		protected override SeekBar CreateNativeControl () => new SeekBar (Context) { Max = Steps };

		protected override void OnElementChanged (ElementChangedEventArgs<Slider> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement == null)
				return;
			if (Control == null)
				SetNativeControl (CreateNativeControl ());
			UpdateProgress ();
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			if (Control != null && Element != null && (e.PropertyName == Slider.ValueProperty.PropertyName || e.PropertyName == Slider.MinimumProperty.PropertyName || e.PropertyName == Slider.MaximumProperty.PropertyName))
				UpdateProgress ();
		}

		/// <summary>
		/// Maps the value onto the range 0 to Steps: a minimum of 0, a maximum of 10 and a value of
		/// 2.5 give 250. Dragging the seek bar never writes back to Slider.Value here, as it does
		/// in Xamarin.Forms.
		/// </summary>
		void UpdateProgress () => Control.Progress = (int) ((Element.Value - Element.Minimum) / (Element.Maximum - Element.Minimum) * Steps);
	}

	public class PickerRenderer : ViewRenderer<Picker, EditText>
	{
		public PickerRenderer (Context context) : base (context) { }
		[Obsolete ("Use PickerRenderer(Context) instead.")]
		public PickerRenderer () { }

		protected override EditText CreateNativeControl () => new EditText (Context);

		protected override void OnElementChanged (ElementChangedEventArgs<Picker> e)
		{
			base.OnElementChanged (e);
			if (e.NewElement == null)
				return;
			if (Control == null)
				SetNativeControl (CreateNativeControl ());
			UpdateText ();
		}

		protected override void OnElementPropertyChanged (object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged (sender, e);
			if (Control != null && Element != null && e.PropertyName == Picker.SelectedIndexProperty.PropertyName)
				UpdateText ();
		}

		/// <summary>
		/// A tap opens no choice dialog in this stub, as it does in Xamarin.Forms. The field only
		/// mirrors the selected item, and the text is null for an index outside Items, such as -1.
		/// </summary>
		void UpdateText () => Control.Text = Element.SelectedIndex < 0 || Element.SelectedIndex >= Element.Items.Count ? null : Element.Items [Element.SelectedIndex];
	}

	/// <summary>A scrolling frame whose one child is the container of the scroll view's content.</summary>
	public class ScrollViewRenderer : FrameLayout, IVisualElementRenderer
	{
		public ScrollViewRenderer (Context context) : base (context) { }
		[Obsolete ("Use ScrollViewRenderer(Context) instead.")]
		public ScrollViewRenderer () : this (Forms.Context) { }

		public virtual VisualElement Element { get; private set; }
		public virtual ViewGroup ViewGroup => this;
		AView IVisualElementRenderer.View => this;

		public event EventHandler<VisualElementChangedEventArgs> ElementChanged;
		public event EventHandler<PropertyChangedEventArgs> ElementPropertyChanged;

		public virtual void SetElement (VisualElement element)
		{
			var oldElement = Element;
			if (oldElement != null)
				oldElement.PropertyChanged -= HandlePropertyChanged;
			Element = element;
			if (element != null) {
				element.PropertyChanged += HandlePropertyChanged;
				// The child frame stays empty and nothing scrolls, because no renderer is made for
				// the content. In Xamarin.Forms the renderer is a NestedScrollView that holds the
				// content's renderer.
				if (ChildCount == 0)
					AddView (new FrameLayout (Context));
			}
			OnElementChanged (new VisualElementChangedEventArgs (oldElement, element));
		}

		protected virtual void OnElementChanged (VisualElementChangedEventArgs e) => ElementChanged?.Invoke (this, e);

		void HandlePropertyChanged (object sender, PropertyChangedEventArgs e) => ElementPropertyChanged?.Invoke (this, e);

		protected override void Dispose (bool disposing)
		{
			if (disposing && Element != null)
				SetElement (null);
			base.Dispose (disposing);
		}
	}

	/// <summary>Finds and makes the renderers of Forms elements: the exported renderer of the element's type, kept on the element.</summary>
	public class Platform
	{
		internal static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached ("Renderer", typeof (IVisualElementRenderer), typeof (Platform), null);

		Platform () { }

		public static IVisualElementRenderer GetRenderer (VisualElement bindable) => (IVisualElementRenderer) bindable.GetValue (RendererProperty);
		public static void SetRenderer (VisualElement bindable, IVisualElementRenderer value) => bindable.SetValue (RendererProperty, value);

		/// <summary>Makes the renderer exported for the element's type and gives it the element; null when none is exported.</summary>
		public static IVisualElementRenderer CreateRendererWithContext (VisualElement element, Context context)
		{
			var type = Internals.Registrar.Registered.GetHandlerTypeForObject (element);
			// Xamarin.Forms falls back to a default renderer where this stub returns null.
			if (type == null || !typeof (IVisualElementRenderer).IsAssignableFrom (type))
				return null;
			var renderer = (IVisualElementRenderer) (type.GetConstructor (new [] { typeof (Context) }) != null ? Activator.CreateInstance (type, context) : Activator.CreateInstance (type));
			SetRenderer (element, renderer);
			renderer.SetElement (element);
			return renderer;
		}
	}
}
