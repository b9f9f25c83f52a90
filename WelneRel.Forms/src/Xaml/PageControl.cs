/*
 * Keeps a horizontal row of round Border dots in step with Pages and CurrentPage: every property
 * change calls Update, which adds or removes dots to match the count and then recolours all of
 * them. Position mirrors CurrentPage for a carousel binding. Dot size and spacing come from
 * ResolutionExtensions.Scale.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A row of page dots: one per page, the current one filled.
	/// </summary>
	public class PageControl : StackLayout
	{
		/// <summary>
		/// Pages and CurrentPage both default to 0, so no dots exist until Pages is set; a
		/// CurrentPage outside 0 to Pages - 1 leaves every dot unselected.
		/// </summary>
		public static readonly BindableProperty PagesProperty = BindableProperty.Create(nameof(Pages), typeof(int), typeof(PageControl), 0, propertyChanged: OnChanged);
		public static readonly BindableProperty CurrentPageProperty = BindableProperty.Create(nameof(CurrentPage), typeof(int), typeof(PageControl), 0, propertyChanged: OnChanged);
		public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create(nameof(SelectedBackgroundColor), typeof(Color), typeof(PageControl), Color.White, propertyChanged: OnChanged);
		public static readonly BindableProperty UnselectedBackgroundColorProperty = BindableProperty.Create(nameof(UnselectedBackgroundColor), typeof(Color), typeof(PageControl), Color.Transparent, propertyChanged: OnChanged);
		public static readonly BindableProperty SelectedBorderColorProperty = BindableProperty.Create(nameof(SelectedBorderColor), typeof(Color), typeof(PageControl), Color.White, propertyChanged: OnChanged);
		public static readonly BindableProperty UnselectedBorderColorProperty = BindableProperty.Create(nameof(UnselectedBorderColor), typeof(Color), typeof(PageControl), Color.White, propertyChanged: OnChanged);

		public PageControl()
		{
			Orientation = StackOrientation.Horizontal;
			HorizontalOptions = LayoutOptions.Center;
			// Spacing is computed once, in the constructor, so it keeps the scaled value of that
			// moment.
			Spacing = ResolutionExtensions.Scale(6);
		}

		public int Pages { get { return (int)GetValue(PagesProperty); } set { SetValue(PagesProperty, value); } }
		public int CurrentPage { get { return (int)GetValue(CurrentPageProperty); } set { SetValue(CurrentPageProperty, value); } }
		public Color SelectedBackgroundColor { get { return (Color)GetValue(SelectedBackgroundColorProperty); } set { SetValue(SelectedBackgroundColorProperty, value); } }
		public Color UnselectedBackgroundColor { get { return (Color)GetValue(UnselectedBackgroundColorProperty); } set { SetValue(UnselectedBackgroundColorProperty, value); } }
		public Color SelectedBorderColor { get { return (Color)GetValue(SelectedBorderColorProperty); } set { SetValue(SelectedBorderColorProperty, value); } }
		public Color UnselectedBorderColor { get { return (Color)GetValue(UnselectedBorderColorProperty); } set { SetValue(UnselectedBorderColorProperty, value); } }

		/// <summary>
		/// The current page, as the carousel reports it.
		/// </summary>
		public int Position
		{
			get { return CurrentPage; }
			set { CurrentPage = value; }
		}

		private static void OnChanged(BindableObject bindable, object oldValue, object newValue)
		{
			((PageControl)bindable).Update();
		}

		private void Update()
		{
			var size = ResolutionExtensions.Scale(8);
			// Surplus dots are removed from the end and missing ones appended, so existing dots
			// are reused rather than rebuilt; a negative Pages empties the row.
			while (Children.Count > Pages)
				Children.RemoveAt(Children.Count - 1);
			// Each new dot is a circle because its corner radius is half its side, e.g. a side of
			// 8 gives radius 4.
			while (Children.Count < Pages)
				Children.Add(new Border { WidthRequest = size, HeightRequest = size, BorderRadius = size / 2, BorderWidth = 1 });

			// Colours are set on every dot after each change, since a colour change or a page move
			// alters dots that already exist.
			for (var i = 0; i < Children.Count; i++)
			{
				var dot = (Border)Children[i];
				dot.BackgroundColor = i == CurrentPage ? SelectedBackgroundColor : UnselectedBackgroundColor;
				dot.BorderColor = i == CurrentPage ? SelectedBorderColor : UnselectedBorderColor;
			}
		}
	}
}
