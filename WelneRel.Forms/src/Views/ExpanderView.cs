/*
 * Builds a collapsible section: a header button above a content holder. The bindable properties
 * use change callbacks instead of bindings to copy their values into the private child views. A
 * header tap flips IsExpanded, which shows or hides the content, and then raises Clicked.
 */
using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Button = WelneRel.Forms.Xaml.Button;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// A collapsible section: a header with Text and Count (and a notification dot for the
	/// element that is its binding context when ShowNotification) that opens and closes
	/// ExpanderContent below it, raising Clicked on each tap.
	/// </summary>
	public class ExpanderView : StackLayout
	{
		/// <summary>
		/// Each callback runs only when the value changes, so the children's initial state must
		/// match each property's default.
		/// </summary>
		public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ExpanderView), null, propertyChanged: (b, o, n) => ((ExpanderView)b)._title.Text = (string)n);
		/// <summary>
		/// Count can be any object and is shown through ToString; null clears the label.
		/// </summary>
		public static readonly BindableProperty CountProperty = BindableProperty.Create(nameof(Count), typeof(object), typeof(ExpanderView), null, propertyChanged: (b, o, n) => ((ExpanderView)b)._count.Text = n?.ToString());
		public static readonly BindableProperty ShowNotificationProperty = BindableProperty.Create(nameof(ShowNotification), typeof(bool), typeof(ExpanderView), false, propertyChanged: (b, o, n) => ((ExpanderView)b)._dot.IsVisible = (bool)n);
		public static readonly BindableProperty ExpanderContentProperty = BindableProperty.Create(nameof(ExpanderContent), typeof(View), typeof(ExpanderView), null, propertyChanged: (b, o, n) => ((ExpanderView)b)._content.Content = (View)n);
		public static readonly BindableProperty IsExpandedProperty = BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(ExpanderView), false, propertyChanged: (b, o, n) => ((ExpanderView)b)._content.IsVisible = (bool)n);
		/// <summary>
		/// Type has no change callback and is never read in this class.
		/// </summary>
		public static readonly BindableProperty TypeProperty = BindableProperty.Create(nameof(Type), typeof(ExpanderType), typeof(ExpanderView), ExpanderType.ChatList);

		private readonly Label _title = new Label { FontSize = ResolutionExtensions.Scale(14), VerticalTextAlignment = TextAlignment.Center };
		private readonly Label _count = new Label { FontSize = ResolutionExtensions.Scale(14), VerticalTextAlignment = TextAlignment.Center };
		/// <summary>
		/// Starts hidden to match ShowNotification's default of false. The dot inherits this view's
		/// binding context, so it needs both the flag and its own element's check to appear.
		/// </summary>
		private readonly ContentView _dot = new ContentView { IsVisible = false, Content = new NotificationDotView() };
		/// <summary>
		/// Starts hidden to match IsExpanded's default of false, since no callback fires for a
		/// default value.
		/// </summary>
		private readonly ContentView _content = new ContentView { IsVisible = false };

		public event EventHandler Clicked;

		public ExpanderView()
		{
			Spacing = 0;
			_title.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
			_count.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);

			var header = new Button
			{
				BackgroundColor = Color.Transparent,
				Padding = ResolutionExtensions.Scale(10),
				Children =
				{
					new StackLayout
					{
						Orientation = StackOrientation.Horizontal,
						Spacing = ResolutionExtensions.Scale(8),
						Children = { _title, _count, _dot }
					}
				}
			};
			// IsExpanded flips before Clicked fires, so handlers see the new state.
			header.Clicked += (sender, e) =>
			{
				IsExpanded = !IsExpanded;
				Clicked?.Invoke(this, EventArgs.Empty);
			};

			// The header is added first so it stays above the content.
			Children.Add(header);
			Children.Add(_content);
		}

		public string Text
		{
			get { return (string)GetValue(TextProperty); }
			set { SetValue(TextProperty, value); }
		}

		public object Count
		{
			get { return GetValue(CountProperty); }
			set { SetValue(CountProperty, value); }
		}

		public bool ShowNotification
		{
			get { return (bool)GetValue(ShowNotificationProperty); }
			set { SetValue(ShowNotificationProperty, value); }
		}

		public View ExpanderContent
		{
			get { return (View)GetValue(ExpanderContentProperty); }
			set { SetValue(ExpanderContentProperty, value); }
		}

		public bool IsExpanded
		{
			get { return (bool)GetValue(IsExpandedProperty); }
			set { SetValue(IsExpandedProperty, value); }
		}

		public ExpanderType Type
		{
			get { return (ExpanderType)GetValue(TypeProperty); }
			set { SetValue(TypeProperty, value); }
		}
	}
}
