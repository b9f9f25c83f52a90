/*
 * Builds in code the visual tree for one row of an activity list. The row is a ViewCell holding a
 * bordered custom Button whose content is a three-row, two-column Grid with an icon, an uppercased
 * title, a description and a horizontal strip of duration and gain values. LoadDataTemplate
 * creates each element, sets its properties and resolves every markup extension (resources,
 * navigation, element bindings) with a service provider from CreateServices. That provider passes
 * the chain from the element being set up out through its ancestors, followed by parentValues,
 * along with the name scope attached to the cell. Sizes go through the Scale helpers before they
 * are applied.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Newtonsoft.Json.Linq;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views {
  public partial class HealthRestBoostListFragment: MaskedContentView {
    private sealed partial class ActivityRowTemplate {
      /// <summary>
      /// Returns a new ViewCell on every call, so each row gets its own controls and its own name
      /// scope.
      /// </summary>
      internal object LoadDataTemplate () {
        var viewCell = new ViewCell ();
        var nameScope = new Xamarin.Forms.Internals.NameScope ();
        // The scope is attached to the cell and passed to every CreateServices call below, so name
        // lookups for this row all use this one scope.
        Xamarin.Forms.Internals.NameScope.SetNameScope (viewCell, nameScope);

        var button = new WelneRel.Forms.Xaml.Button ();
        button.SetValue (View.MarginProperty, ScaleThickness (new Thickness (20, 8, 20, 0)));
        button.SetValue (Xamarin.Forms.Layout.PaddingProperty, ScaleThickness (new Thickness (10, 10)));
        button.SetValue (Grid.ColumnSpanProperty, 2);
        button.SetValue (Border.BorderRadiusProperty, ScaleValue (6));
        button.SetValue (Border.BorderWidthProperty, ScaleValue (3));
        // The cast assumes the resource resolves to a Color; any other type throws
        // InvalidCastException here.
        button.BorderColor = (Color) Resource ("WhiteOpacity20", CreateServices (nameScope, Border.BorderColorProperty, button, viewCell));
        button.BackgroundColor = (Color) Resource ("WhiteOpacity10", CreateServices (nameScope, VisualElement.BackgroundColorProperty, button, viewCell));

        // The action wraps a navigate-back command. Its target is the Command property of
        // AsyncCommand, found by reflection. Command and Id are both set before the action itself
        // is asked for a value on the next lines.
        var action = new ActionExtension ();
        action.Command = ((IMarkupExtension<ICommand>) new NavigateExtension {
          Operation = NavigationOperation.Back,
        }).ProvideValue (CreateServices (nameScope, typeof (AsyncCommand).GetProperty ("Command"), action, button, viewCell));
        action.Id = "This.StartActivity";
        button.SetValue (WelneRel.Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>) action).ProvideValue (CreateServices (nameScope, WelneRel.Forms.Xaml.Button.CommandProperty, button, viewCell)));
        // Binds ElementId to the element's Id path with Localize off, so the button receives the
        // raw Id.
        button.SetBinding (WelneRel.Forms.Xaml.Button.ElementIdProperty, ((IMarkupExtension<BindingBase>) new ElementExtension {
          Path = "Id",
          Localize = false,
        }).ProvideValue (CreateServices (nameScope, WelneRel.Forms.Xaml.Button.ElementIdProperty, button, viewCell)));

        // Rows use star heights of 1, 3 and 1, so in a 100-unit-tall grid they get 20, 60 and 20.
        // The first column is a fixed scaled 70 and the second takes the remaining width.
        var xaml_grid_1 = new Grid ();
        xaml_grid_1.SetValue (Grid.VerticalOptionsProperty, LayoutOptions.Center);

        var xaml_row_definition_1 = new RowDefinition ();
        {xaml_row_definition_1.SetValue (RowDefinition.HeightProperty, new GridLengthTypeConverter ().ConvertFromInvariantString ("*"));
        }
        xaml_grid_1.RowDefinitions.Add (xaml_row_definition_1);

        var xaml_row_definition_2 = new RowDefinition ();
        {xaml_row_definition_2.SetValue (RowDefinition.HeightProperty, new GridLengthTypeConverter ().ConvertFromInvariantString ("3*"));
        }
        xaml_grid_1.RowDefinitions.Add (xaml_row_definition_2);

        var xaml_row_definition_3 = new RowDefinition ();
        {xaml_row_definition_3.SetValue (RowDefinition.HeightProperty, new GridLengthTypeConverter ().ConvertFromInvariantString ("*"));
        }
        xaml_grid_1.RowDefinitions.Add (xaml_row_definition_3);

        var xaml_column_definition_1 = new ColumnDefinition ();
        {xaml_column_definition_1.SetValue (ColumnDefinition.WidthProperty, ScaleLength (new GridLength (70)));
        }
        xaml_grid_1.ColumnDefinitions.Add (xaml_column_definition_1);

        var xaml_column_definition_2 = new ColumnDefinition ();
        {xaml_column_definition_2.SetValue (ColumnDefinition.WidthProperty, new GridLengthTypeConverter ().ConvertFromInvariantString ("*"));
        }
        xaml_grid_1.ColumnDefinitions.Add (xaml_column_definition_2);

        var xaml_image_1 = new WelneRel.Forms.Xaml.Image ();
        // The icon sets no column, so it sits in column 0 and spans all three rows. Its source is
        // bound through the element's Id with the Icon tag.
        xaml_image_1.SetValue (Grid.RowSpanProperty, 3);
        xaml_image_1.SetBinding (Xamarin.Forms.Image.SourceProperty, ((IMarkupExtension<BindingBase>) new ElementExtension {
          Path = "Id",
          Tag = "Icon",
        }).ProvideValue (CreateServices (nameScope, Xamarin.Forms.Image.SourceProperty, xaml_image_1, xaml_grid_1, button, viewCell)));
        xaml_image_1.SetValue (View.VerticalOptionsProperty, LayoutOptions.Center);
        xaml_grid_1.Children.Add (xaml_image_1);

        var xaml_label_1 = new Label ();
        xaml_label_1.SetValue (Grid.ColumnProperty, 1);
        // The title sets no row, so it goes in row 0, column 1. Its text is the element's Id with
        // ToUpper set.
        xaml_label_1.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>) new ElementExtension {
          Path = "Id",
          ToUpper = true,
        }).ProvideValue (CreateServices (nameScope, Label.TextProperty, xaml_label_1, xaml_grid_1, button, viewCell)));
        xaml_label_1.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Center);
        xaml_label_1.SetValue (Fonts.FontTypeProperty, (FontType?) FontType.Italic);
        xaml_label_1.SetValue (Label.FontSizeProperty, ScaleValue (12));
        xaml_grid_1.Children.Add (xaml_label_1);

        var xaml_label_2 = new Label ();
        xaml_label_2.SetValue (Grid.ColumnProperty, 1);
        xaml_label_2.SetValue (Grid.RowProperty, 1);
        xaml_label_2.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>) new ElementExtension {
          Path = "Id",
          Tag = "Description",
        }).ProvideValue (CreateServices (nameScope, Label.TextProperty, xaml_label_2, xaml_grid_1, button, viewCell)));
        // The negative top margin pulls the description up by a scaled 6 units, closer to the
        // title.
        xaml_label_2.SetValue (View.MarginProperty, ScaleThickness (new Thickness (0, -6, 0, 0)));
        xaml_label_2.SetValue (Label.VerticalTextAlignmentProperty, TextAlignment.Start);
        xaml_label_2.SetValue (Label.FontSizeProperty, ScaleValue (11));
        xaml_grid_1.Children.Add (xaml_label_2);

        // The duration and gain strip fills the bottom row of column 1, aligned to the end of that
        // row.
        var xaml_stack_layout_1 = new StackLayout ();
        xaml_stack_layout_1.SetValue (Grid.RowProperty, 2);
        xaml_stack_layout_1.SetValue (Grid.ColumnProperty, 1);
        xaml_stack_layout_1.SetValue (StackLayout.OrientationProperty, StackOrientation.Horizontal);
        xaml_stack_layout_1.SetValue (View.VerticalOptionsProperty, LayoutOptions.End);
        xaml_stack_layout_1.SetValue (StackLayout.SpacingProperty, ScaleValue (3));
        {
          var xaml_image_2 = new WelneRel.Forms.Xaml.Image ();
          // Image sources here are plain strings turned into ImageSources by ImageSourceConverter,
          // not bindings.
          xaml_image_2.SetValue (Xamarin.Forms.Image.SourceProperty, new ImageSourceConverter ().ConvertFromInvariantString ("StopwatchIcon"));
          xaml_stack_layout_1.Children.Add (xaml_image_2);
          var xaml_label_3 = new Label ();
          // Unlike the bindings above, this one reads the Value path of the element whose Id is
          // This.ActivityDuration, not the row's own Id.
          xaml_label_3.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>) new ElementExtension {
            Path = "Value",
            Id = "This.ActivityDuration",
          }).ProvideValue (CreateServices (nameScope, Label.TextProperty, xaml_label_3, xaml_stack_layout_1, xaml_grid_1, button, viewCell)));
          xaml_label_3.SetValue (Label.FontSizeProperty, ScaleValue (12));
          xaml_label_3.SetValue (Fonts.FontTypeProperty, (FontType?) FontType.Bold);
          xaml_stack_layout_1.Children.Add (xaml_label_3);
          // This is the stock Xamarin.Forms Image, not the project's Image type used elsewhere.
          // Its width is pinned to a scaled 20 and it has a left margin of 10.
          var xaml_image_3 = new Xamarin.Forms.Image ();
          xaml_image_3.SetValue (View.MarginProperty, ScaleThickness (new Thickness (10, 0, 0, 0)));
          xaml_image_3.SetValue (Xamarin.Forms.Image.SourceProperty, new ImageSourceConverter ().ConvertFromInvariantString ("Sleep"));
          xaml_image_3.SetValue (VisualElement.WidthRequestProperty, ScaleValue (20));
          xaml_stack_layout_1.Children.Add (xaml_image_3);
          var xaml_label_4 = new Label ();
          // Reads Value from the element with Id This.ActivityGain, in the same way as the
          // duration label.
          xaml_label_4.SetBinding (Label.TextProperty, ((IMarkupExtension<BindingBase>) new ElementExtension {
            Path = "Value",
            Id = "This.ActivityGain",
          }).ProvideValue (CreateServices (nameScope, Label.TextProperty, xaml_label_4, xaml_stack_layout_1, xaml_grid_1, button, viewCell)));
          xaml_label_4.SetValue (Label.HorizontalTextAlignmentProperty, TextAlignment.Start);
          xaml_label_4.SetValue (Label.FontSizeProperty, ScaleValue (12));
          xaml_label_4.SetValue (Fonts.FontTypeProperty, (FontType?) FontType.Bold);
          xaml_stack_layout_1.Children.Add (xaml_label_4);
        }
        // The grid is added to the button only after all its children are set up, and the button
        // then becomes the cell's view.
        xaml_grid_1.Children.Add (xaml_stack_layout_1);
        button.Children.Add (xaml_grid_1);
        viewCell.View = button;
        return viewCell;
      }

      /// <summary>
      /// Builds the array with the given targets first, innermost first, then parentValues. For the
      /// duration label the targets are the label, stack, grid, button and cell, so the array holds
      /// 5 plus parentValues.Length items.
      /// </summary>
      IServiceProvider CreateServices (Xamarin.Forms.Internals.INameScope nameScope, object targetProperty, params object[] targets) {
        var objectAndParents = new object[targets.Length + parentValues.Length];
        Array.Copy (targets, objectAndParents, targets.Length);
        Array.Copy (parentValues, 0, objectAndParents, targets.Length, parentValues.Length);
        var services = new XamlServiceProvider ();
        services.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (objectAndParents, targetProperty));
        // The name scope provider is registered under the INameScopeProvider interface, found by
        // name on the NameScopeProvider type.
        services.Add (typeof (NameScopeProvider).GetInterface ("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
        return services;
      }

      /// <summary>
      /// Creates a new StaticResourceExtension for the key on each call and resolves it against the
      /// given target chain.
      /// </summary>
      static object Resource (string key, IServiceProvider services) {
        return ((IMarkupExtension) new StaticResourceExtension { Key = key }).ProvideValue (services);
      }

      /// <summary>
      /// ScaleValue, ScaleThickness and ScaleLength all pass a null service provider, so their
      /// extensions get no target element or name scope.
      /// </summary>
      static double ScaleValue (double value) {
        return ((IMarkupExtension<double>) new ScaleExtension { Value = value }).ProvideValue (null);
      }

      static Thickness ScaleThickness (Thickness value) {
        return ((IMarkupExtension<Thickness>) new ScaleThicknessExtension { Value = value }).ProvideValue (null);
      }

      static GridLength ScaleLength (GridLength value) {
        return ((IMarkupExtension<GridLength>) new ScaleGridLengthExtension { Value = value }).ProvideValue (null);
      }
    }
  }
}
