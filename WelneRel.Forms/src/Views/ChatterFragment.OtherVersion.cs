/*
 * Builds a bordered card for one chat entry, showing a sender icon and name, an id, a relative
 * received time and a done button, all bound to the Chatter passed in. The constructor adds the
 * view tree from LoadDataTemplate and then sets BindingContext. That context is inherited by the
 * added view, so its bindings read the chatter. Sizes go through Scale and ScaleThickness.
 * OnCollect hands the bound object to its view model's ClearFragment.
 */
using System;
using System.Linq;
using WelneRel.Core;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views {
/**
 * A fragment of a chat history
 */
public partial class ChatterFragment: Grid {
	public ChatterFragment(Chatter chatter) {
		Children.Add((View)LoadDataTemplate());

		BindingContext = chatter;

		// With at least one tag the done marker is hidden; a count of zero or below leaves it
		// unchanged.
		if (0 < chatter.TagCount) {
			_collectDone.IsVisible = false;
		}
	}

	void OnCollect(object aSender, EventArgs aE) {
		Element e= (Element)BindingContext;
		// The cast above throws if BindingContext is not an Element. Nothing is cleared unless
		// ViewModelRef is an IUIViewModel.
		if (null!=e.ViewModelRef && e.ViewModelRef is IUIViewModel) {
			((IUIViewModel)e.ViewModelRef).ClearFragment(BindingContext);
		}
	}

	private sealed partial class ChatterTemplate {
		/// <summary>
		/// Builds border, then grid, then cells. The grid has an auto column for the icon and a
		/// star column for text. Its first two rows split the remaining height 1:3, and a final
		/// auto row holds the time and button.
		/// </summary>
		internal object LoadDataTemplate() {
			Xaml.Border border= new Xaml.Border();
			// Thickness(20, 2) is 20 left and right and 2 top and bottom, before scaling.
			border.Margin= ScaleThickness(new Thickness(20, 2));
			border.BackgroundColor= Color.White;
			border.SetDynamicResource(Xaml.Border.BorderColorProperty, "ProgressBarBorderPurple");
			border.SetValue(Xaml.Border.BorderWidthProperty, Scale(3d));
			border.SetValue(Xaml.Border.BorderRadiusProperty, Scale(8d));

			Grid grid= new Grid();
			grid.Margin= ScaleThickness(new Thickness(10, 10));
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width= GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width= new GridLength(1, GridUnitType.Star) });
			grid.RowDefinitions.Add(new RowDefinition { Height= new GridLength(1, GridUnitType.Star) });
			grid.RowDefinitions.Add(new RowDefinition { Height= new GridLength(3, GridUnitType.Star) });
			grid.RowDefinitions.Add(new RowDefinition { Height= GridLength.Auto });

			Image icon= new Image();
			// Uses the same FromID source as the sender label below, with Tag set to Icon.
			icon.SetBinding(Image.SourceProperty, Bind(new Xaml.ElementExtension { Path= "Value", Tag= "Icon", Id= "This.FromID" }));
			// Spans rows 0 and 1 of column 0, so row 2 of that column stays empty.
			Grid.SetRowSpan(icon, 2);
			icon.VerticalOptions= LayoutOptions.Start;
			icon.HorizontalOptions= LayoutOptions.Center;
			icon.HeightRequest= Scale(70d);
			icon.WidthRequest= Scale(70d);
			grid.Children.Add(icon);

			Label from= new Label();
			from.SetBinding(Label.TextProperty, Bind(new Xaml.ElementExtension { Path= "Value", Id= "This.FromID" }));
			from.FontSize= Scale(16d);
			Grid.SetColumn(from, 1);
			from.SetDynamicResource(Label.TextColorProperty, "BlueText");
			grid.Children.Add(from);

			Label id= new Label();
			id.SetBinding(Label.TextProperty, Bind(new Xaml.ElementExtension { Path= "Id" }));
			id.FontSize= Scale(16d);
			Grid.SetRow(id, 1);
			Grid.SetColumn(id, 1);
			id.SetDynamicResource(Label.TextColorProperty, "Gray");
			grid.Children.Add(id);

			Label received= new Label();
			Xaml.ElementExtension receivedValue= new Xaml.ElementExtension();
			receivedValue.Path= "Value";
			// If there is no application or no timeAgo resource, FindResource returns null and the
			// binding gets no converter.
			receivedValue.Converter= (IValueConverter)FindResource("timeAgo");
			receivedValue.Id= "This.ReceivedTime";
			received.SetBinding(Label.TextProperty, Bind(receivedValue));
			received.FontSize= Scale(12d);
			Grid.SetRow(received, 2);
			Grid.SetColumn(received, 1);
			received.SetDynamicResource(Label.TextColorProperty, "Gray");
			received.VerticalOptions= LayoutOptions.Center;
			grid.Children.Add(received);

			Xaml.Button collect= new Xaml.Button();
			// Shares row 2, column 1 with the received label; End alignment places it at the right
			// edge of that cell.
			Grid.SetRow(collect, 2);
			Grid.SetColumn(collect, 1);
			collect.HorizontalOptions= LayoutOptions.End;
			collect.VerticalOptions= LayoutOptions.FillAndExpand;
			collect.SetValue(Xaml.Button.ElementIdProperty, "Chatter-Done");
			collect.BackgroundColor= Color.Transparent;
			Xaml.Image doneImage= new Xaml.Image();
			doneImage.Source= "DoneCheck.png";
			collect.Children.Add(doneImage);
			grid.Children.Add(collect);

			border.Children.Add(grid);
			return border;
		}

		static double Scale(double aValue) {
			Xaml.ScaleExtension scale= new Xaml.ScaleExtension();
			scale.Value= aValue;
			// ProvideValue is called with a null service provider. For example, Scale(70d) yields
			// the icon's scaled width and height.
			return ((IMarkupExtension<double>)scale).ProvideValue(null);
		}

		static Thickness ScaleThickness(Thickness aValue) {
			Xaml.ScaleThicknessExtension scale= new Xaml.ScaleThicknessExtension();
			scale.Value= aValue;
			return ((IMarkupExtension<Thickness>)scale).ProvideValue(null);
		}

		static BindingBase Bind(Xaml.ElementExtension aExtension) {
			return ((IMarkupExtension<BindingBase>)aExtension).ProvideValue(null);
		}

		/// <summary>
		/// Returns null when Application.Current or its Resources is null, or when the key is
		/// absent.
		/// </summary>
		static object FindResource(string aKey) {
			object value;
			if (null!=Application.Current && null!=Application.Current.Resources && Application.Current.Resources.TryGetValue(aKey, out value)) {
				return value;
			}
			return null;
		}
	}
}
}
