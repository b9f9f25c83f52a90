/*
 * Builds in code the panel a view shows when it has no offers: a grid with a title, a description,
 * a divider, and a bottom row holding a request label beside a command button that shows a cost.
 * Every scaled size, localized string, command and binding comes from creating a markup extension
 * and calling its ProvideValue directly, through the small helpers at the end. Most colors come
 * from GetResource, which looks in the view's own resources before the application's. The command
 * and the binding also need a service provider naming the target property and its chain of parent
 * elements, which TargetProvider builds.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views {
  public partial class PublicRelationsFragment : Xaml.MaskedContentView {
    View CreateNoOffersView () {
      var grid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
      grid.Padding = ScaleThickness (new Thickness (25, 15, 25, 0));
      // The rows are a 20-unit title row, a star row for the description that takes the remaining
      // height, a 1-unit divider row and a 50-unit button row; the columns are a star column and a
      // fixed 90-unit column for the button.
      grid.RowDefinitions.Add (new RowDefinition { Height = ScaleGridLength (20) });
      grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Star });
      grid.RowDefinitions.Add (new RowDefinition { Height = ScaleGridLength (1) });
      grid.RowDefinitions.Add (new RowDefinition { Height = ScaleGridLength (50) });
      grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
      grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (90) });

      var title = new Label ();
      // Only the row is left unset, so the title sits in row 0 and spans both columns.
      Grid.SetColumnSpan (title, 2);
      title.Text = Localize ("NoOffers", true, null);
      title.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);
      title.FontSize = Scale (14);
      title.TextColor = GetResource<Color> ("DarkPurple");
      grid.Children.Add (title);

      var description = new Label ();
      Grid.SetRow (description, 1);
      Grid.SetColumnSpan (description, 2);
      description.Margin = ScaleThickness (new Thickness (0, 0, 0, 15));
      description.TextColor = GetResource<Color> ("DarkGrayText");
      description.FontSize = Scale (11);
      description.Text = Localize ("NoOffers", false, "Description");
      grid.Children.Add (description);

      var divider = new BoxView ();
      Grid.SetRow (divider, 2);
      Grid.SetColumnSpan (divider, 2);
      divider.HeightRequest = Scale (1);
      divider.BackgroundColor = GetResource<Color> ("Opacity10");
      grid.Children.Add (divider);

      var requestLabel = new Label ();
      // The column is left at 0, and the end alignment pushes the text against the button in
      // column 1.
      Grid.SetRow (requestLabel, 3);
      requestLabel.HorizontalTextAlignment = TextAlignment.End;
      requestLabel.VerticalTextAlignment = TextAlignment.Center;
      requestLabel.Text = Localize ("RequestNow", true, null);
      requestLabel.TextColor = GetResource<Color> ("DarkGrayText");
      requestLabel.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
      requestLabel.FontSize = Scale (8);
      grid.Children.Add (requestLabel);

      var button = new Xaml.Button ();
      button.SetValue (Xaml.Button.ElementIdProperty, "PR-Instant");
      Grid.SetRow (button, 3);
      Grid.SetColumn (button, 1);
      var action = new Xaml.ActionExtension { Id = "Player.System.PR.Sponsorship.Instant" };
      // The provider lists the button first, then its ancestors outward: the grid, then this view.
      var command = ((IMarkupExtension<System.Windows.Input.ICommand>)action).ProvideValue (TargetProvider (Xaml.Button.CommandProperty, button, grid, this));
      button.SetValue (Xaml.Button.CommandProperty, command);
      button.SetValue (Xaml.Border.BorderRadiusProperty, Scale (6));
      button.BackgroundColor = GetResource<Color> ("DarkPurple");
      button.SetValue (Xamarin.Forms.Layout.PaddingProperty, ScaleThickness (new Thickness (20, 5)));
      button.HorizontalOptions = LayoutOptions.End;
      button.VerticalOptions = LayoutOptions.Center;

      var stack = new StackLayout { Orientation = StackOrientation.Horizontal };
      stack.Spacing = Scale (5);

      var icon = new Xaml.Image ();
      icon.Source = ImageSource.FromFile ("JuiceIcon.png");
      icon.WidthRequest = Scale (15);
      stack.Children.Add (icon);

      var costLabel = new Label ();
      var element = new Xaml.ElementExtension {
        Path = "Value",
        Trigger = "Player.Queues.PRSponsorshipNextQueue.IsRunning",
        Id = "Player.System.PR.Sponsorship.InstantCost"
      };
      // The label is not yet in the stack or the grid when the binding is made, so its parent
      // chain is given here explicitly, innermost first.
      var binding = ((IMarkupExtension<BindingBase>)element).ProvideValue (TargetProvider (Label.TextProperty, costLabel, stack, button, grid, this));
      costLabel.SetBinding (Label.TextProperty, binding);
      costLabel.TextColor = Color.White;
      costLabel.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Italic);
      costLabel.FontSize = Scale (11);
      costLabel.VerticalTextAlignment = TextAlignment.Center;
      stack.Children.Add (costLabel);

      // The stack becomes the button's content, and the button only enters the grid once its
      // content is complete.
      button.Children.Add (stack);
      grid.Children.Add (button);
      return grid;
    }

    T GetResource<T> (string key) {
      object value;
      // View-level resources take priority, so a key defined in both places resolves to the view's
      // value.
      if (Resources != null && Resources.TryGetValue (key, out value))
        return (T)value;
      // The indexer is used with no check, so a key missing from both dictionaries is not caught
      // here; a stored value of another type fails at the cast.
      return (T)Application.Current.Resources[key];
    }

    static IServiceProvider TargetProvider (object property, params object[] targetAndParents) {
      var provider = new XamlServiceProvider ();
      provider.Add (typeof(IProvideValueTarget), new SimpleValueTargetProvider (targetAndParents, property));
      return provider;
    }

    static double Scale (double value) {
      var extension = new Xaml.ScaleExtension { Value = value };
      // The scaling extensions are given no service provider, so they cannot depend on a target
      // element.
      return ((IMarkupExtension<double>)extension).ProvideValue (null);
    }

    static Thickness ScaleThickness (Thickness value) {
      var extension = new Xaml.ScaleThicknessExtension { Value = value };
      return ((IMarkupExtension<Thickness>)extension).ProvideValue (null);
    }

    static GridLength ScaleGridLength (double value) {
      // The raw number is wrapped as an absolute GridLength before scaling, so star or auto
      // lengths cannot pass through this helper.
      var extension = new Xaml.ScaleGridLengthExtension { Value = new GridLength (value) };
      return ((IMarkupExtension<GridLength>)extension).ProvideValue (null);
    }

    static string Localize (string id, bool toUpper, string tag) {
      var extension = new Xaml.LocalizeExtension ();
      // Options are set only when requested, so the extension keeps its defaults otherwise;
      // Localize("NoOffers", false, "Description") sets just Tag and Id.
      if (toUpper)
        extension.ToUpper = true;
      if (tag != null)
        extension.Tag = tag;
      extension.Id = id;
      return ((IMarkupExtension<string>)extension).ProvideValue (null);
    }
  }
}
