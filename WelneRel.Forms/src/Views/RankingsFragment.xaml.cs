/*
 * Builds the rankings screen in code. It sets theme values on the view, then creates a two-row
 * grid with a bordered strip of four tabs above a list bound to "Categories". The Global, Crew and
 * Team tabs run LoadCategoriesCommand with their own type name, then push a RankingsListFragment
 * that shares this view's binding context. The Friends tab only shows an alert. Each tab label
 * takes its text color from the bound "Type", passed through a shared converter together with that
 * tab's type. Small static helpers run the localize and scale markup extensions directly, so their
 * values can be used outside XAML.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core.Models;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class RankingsFragment : MaskedContentView
	{
		ListView _listView;

		void InitializeComponent ()
		{
			// One converter instance is shared by the resource dictionary and every tab label
			// binding.
			var tabColorConverter = new RankingTabColorConverter ();
			// Assigning a new dictionary replaces any resources set on this view before this
			// point.
			Resources = new ResourceDictionary ();
			Resources.Add ("tabColorConverter", tabColorConverter);
			Resources.Add ("friendTemplate", new DataTemplate (() => new ViewCell ()));
			Resources.Add ("numberTemplate", new DataTemplate (() => new ViewCell ()));
			Resources.Add ("moneyTemplate", new DataTemplate (() => new ViewCell ()));

			SetValue (Theme.TitleProperty, Localize ("Rankings"));
			SetValue (Theme.BackgroundColorProperty, StaticResource ("DarkGrayBackground"));
			SetValue (Theme.StartColorProperty, StaticResource ("RankingHeaderStart"));
			SetValue (Theme.EndColorProperty, StaticResource ("RankingHeaderEnd"));
			SetValue (Theme.NavigationIconColorProperty, Color.White);
			// Bound by path, so the busy flag follows IsBusy on whatever binding context is set
			// later.
			this.SetBinding (Navigate.IsBusyProperty, "IsBusy");
			SetValue (Theme.AngleProperty, 0d);
			StyleId = "RankingApp";

			var rootGrid = new Grid {
				RowSpacing = 0,
				ColumnSpacing = 0,
				Margin = ScaleThickness (new Thickness (0, 10, 0, 0))
			};
			// Row 0 sizes to the tab strip, and row 1 takes all remaining height for the list.
			rootGrid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			rootGrid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Star) });

			var border = new Border {
				Margin = ScaleThickness (new Thickness (15, 10)),
				BackgroundColor = (Color)StaticResource ("Opacity30"),
				BorderColor = (Color)StaticResource ("WhiteOpacity10")
			};
			border.SetValue (Border.BorderRadiusProperty, Scale (8));
			border.SetValue (Border.BorderWidthProperty, Scale (3));

			var tabGrid = new Grid {
				Padding = new Thickness (0),
				ColumnSpacing = 0
			};
			// Four equal columns, indexed 0 to 3, matching the column argument given to each tab.
			tabGrid.ColumnDefinitions.Add (new ColumnDefinition ());
			tabGrid.ColumnDefinitions.Add (new ColumnDefinition ());
			tabGrid.ColumnDefinitions.Add (new ColumnDefinition ());
			tabGrid.ColumnDefinitions.Add (new ColumnDefinition ());

			tabGrid.Children.Add (CreateApiTab ("Global", 0, tabColorConverter));
			tabGrid.Children.Add (CreateApiTab ("Crew", 1, tabColorConverter));
			tabGrid.Children.Add (CreateApiTab ("Team", 2, tabColorConverter));

			// Friends uses a localization id that differs from its tab type, and it gets a click
			// handler instead of a command binding.
			var friendsTab = CreateTab ("FriendsTextOnly", "Friends", 3, tabColorConverter);
			friendsTab.Clicked += OnFriendsClicked;
			tabGrid.Children.Add (friendsTab);

			border.Children.Add (tabGrid);
			rootGrid.Children.Add (border);

			// The footer adds scaled blank space below the last row.
			_listView = new ListView {
				RowHeight = ScaleInt (105),
				Margin = ScaleThickness (new Thickness (0, 10, 0, 0)),
				BackgroundColor = Color.Transparent,
				SeparatorVisibility = SeparatorVisibility.None,
				Footer = new BoxView { HeightRequest = Scale (100) }
			};
			Grid.SetRow (_listView, 1);
			// Items come from the Categories property of the current binding context.
			_listView.SetBinding (ListView.ItemsSourceProperty, "Categories");
			_listView.ItemTapped += OnRowClicked;
			rootGrid.Children.Add (_listView);

			Content = rootGrid;
		}

		WelneRel.Forms.Xaml.Button CreateApiTab (string tabType, int column, IValueConverter tabColorConverter)
		{
			// The text id and tab type are the same here, so "Crew" is both the label's
			// localization key and the converter parameter.
			var button = CreateTab (tabType, tabType, column, tabColorConverter);
			button.SetBinding (WelneRel.Forms.Xaml.Button.CommandProperty, "LoadCategoriesCommand");
			button.SetValue (WelneRel.Forms.Xaml.Button.CommandParameterProperty, tabType);
			button.Clicked += OnApiBackedClicked;
			return button;
		}

		WelneRel.Forms.Xaml.Button CreateTab (string textId, string tabType, int column, IValueConverter tabColorConverter)
		{
			var label = new Label {
				Text = Localize (textId),
				FontSize = Scale (11),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			};
			// The converter receives the bound Type and this tab's type, for example "Global", to
			// pick the label color.
			label.SetBinding (Label.TextColorProperty, new Binding ("Type", converter: tabColorConverter, converterParameter: tabType));
			label.SetValue (Fonts.FontTypeProperty, (FontType?)FontType.Bold);

			var button = new WelneRel.Forms.Xaml.Button {
				HeightRequest = Scale (40),
				BackgroundColor = Color.Transparent
			};
			Grid.SetColumn (button, column);
			button.Children.Add (label);
			return button;
		}

		static object StaticResource (string key)
		{
			// Reads from the application-wide dictionary, not from the view-level Resources filled
			// above.
			return Application.Current.Resources [key];
		}

		static string Localize (string id)
		{
			// Runs the extension with a null service provider and returns the localized text in
			// upper case.
			return ((IMarkupExtension<string>)new LocalizeExtension { Id = id, ToUpper = true }).ProvideValue (null);
		}

		static double Scale (double value)
		{
			// The same pattern as Localize; ScaleInt and ScaleThickness differ only in their
			// result type.
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue (null);
		}

		static int ScaleInt (int value)
		{
			return ((IMarkupExtension<int>)new ScaleIntExtension { Value = value }).ProvideValue (null);
		}

		static Thickness ScaleThickness (Thickness value)
		{
			return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue (null);
		}

		async void OnApiBackedClicked (object sender, EventArgs args)
		{
			var button = (WelneRel.Forms.Xaml.Button)sender;
			// Busy while the navigation runs, and cleared once it is done.
			button.IsBusy = true;

			// Passes this view's BindingContext, so the pushed fragment sees the model that the
			// tab's command just loaded.
			await _navigation.PushFragment<RankingsListFragment> (BindingContext);
			button.IsBusy = false;
		}

		void OnFriendsClicked(object sender, EventArgs args)
		{
			// Shows a placeholder message on the main page with a single Cancel button.
			Application.Current.MainPage.DisplayAlert ("To Be Implemented", "Love the enthusiasm, but we haven't programmed this feature yet.", "Cancel");
		}

		void OnRowClicked(object sender, EventArgs args)
		{
		}
	}
}
