/*
 * Rebuilds a row of one label per word whenever the text, colour, size, shift or font type
 * changes, clearing the old labels first. The property callbacks and the OnPropertyChanged
 * override all lead to Build, which reads the current values each time it runs.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Shows each word of Text as its own label, stacked by Orientation; every further word is
	/// shifted by HorizontalTranslation.
	/// </summary>
	public class LabelStack : StackLayout
	{
		public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(LabelStack), null, propertyChanged: OnChanged);
		public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(LabelStack), Color.White, propertyChanged: OnChanged);
		public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(LabelStack), 14d, propertyChanged: OnChanged);
		/// <summary>
		/// FontType has no change callback of its own; its changes reach Build through
		/// OnPropertyChanged, by property name.
		/// </summary>
		public static readonly BindableProperty FontTypeProperty = BindableProperty.Create(nameof(FontType), typeof(FontType?), typeof(LabelStack), null);
		public static readonly BindableProperty HorizontalTranslationProperty = BindableProperty.Create(nameof(HorizontalTranslation), typeof(double), typeof(LabelStack), 0d, propertyChanged: OnChanged);

		public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }
		public Color TextColor { get { return (Color)GetValue(TextColorProperty); } set { SetValue(TextColorProperty, value); } }
		public double FontSize { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }
		public FontType? FontType { get { return (FontType?)GetValue(FontTypeProperty); } set { SetValue(FontTypeProperty, value); } }
		public double HorizontalTranslation { get { return (double)GetValue(HorizontalTranslationProperty); } set { SetValue(HorizontalTranslationProperty, value); } }

		public LabelStack()
		{
			Orientation = StackOrientation.Horizontal;
		}

		private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((LabelStack)bindable).Build();
		}

		protected override void OnPropertyChanged(string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
			// Both the own FontType and the attached Fonts.FontType are named "FontType".
			if (propertyName == "FontType")
				Build();
		}

		private void Build()
		{
			// Clearing comes before the empty check, so setting Text to null or empty removes all
			// labels.
			Children.Clear();
			if (string.IsNullOrEmpty(Text))
				return;

			// The stack's own FontType wins; when it is null, the attached Fonts font type of this
			// stack is passed on to every label.
			var fontType = FontType ?? Fonts.GetFontType(this);
			// Splitting on single spaces keeps empty entries, so "a  b" with two spaces gives
			// three labels, the middle one empty.
			var words = Text.Split(' ');
			for (int i = 0; i < words.Length; i++)
			{
				// Each word's shift grows with its index: with HorizontalTranslation 4 the third
				// word (i = 2) moves 8 to the side; translation moves only the drawing, not the
				// slot the stack gives the label.
				var label = new Label
				{
					Text = words[i],
					TextColor = TextColor,
					FontSize = FontSize,
					TranslationX = i * HorizontalTranslation
				};
				Fonts.SetFontType(label, fontType);
				Children.Add(label);
			}
		}
	}
}
