/*
 * Builds the visual tree for one active-sponsorship card in code: a grid of four rows and three
 * columns holding a logo, an upper-cased sponsor name, three caption-and-value detail lines, a
 * thin separator and an expiry countdown. LoadDataTemplate creates every element, gives them one
 * shared name scope, sets up the rows and columns, then places each element and wires its data
 * through ElementExtension bindings. Sizes go through the scale extensions, text through
 * LocalizeExtension, and colours and the time converter through StaticResourceExtension lookups.
 * The binding and resource helpers build a service provider whose target chain starts at the
 * element being set, then lists its containers, then the parentValues array.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;
using Label = Xamarin.Forms.Label;

namespace WelneRel.Forms.Views
{
	public partial class PublicRelationsFragment : MaskedContentView
	{
		private sealed partial class SponsorshipActiveTemplate
		{
			/// <summary>
			/// Each call builds a new tree with its own name scope, so cards made from this
			/// template share no element instances.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var grid = new Grid();
				var headerRow = new RowDefinition();
				var detailsRow = new RowDefinition();
				var separatorRow = new RowDefinition();
				var expiresRow = new RowDefinition();
				var iconColumn = new ColumnDefinition();
				var textColumn = new ColumnDefinition();
				var rightColumn = new ColumnDefinition();
				var iconImage = new WelneRel.Forms.Xaml.Image();
				var iconElement = new ElementExtension();
				var nameLabel = new Label();
				var nameElement = new ElementExtension();
				var detailsStack = new StackLayout();
				var checkAmountLabel = new MultiLabel();
				var checkAmountElement = new ElementExtension();
				var processingTimeLabel = new MultiLabel();
				var processingTimeElement = new ElementExtension();
				var contractTermLabel = new MultiLabel();
				var contractTermElement = new ElementExtension();
				var separator = new BoxView();
				var expiresLabel = new MultiLabel();
				var expiresElement = new ElementExtension();

				// Every element joins the same scope, so names resolved by bindings or resources
				// stay within this card. The ElementExtension objects are not bindable elements
				// and are not added.
				var nameScope = new NameScope();
				foreach (BindableObject element in new BindableObject[]
				{
					grid, headerRow, detailsRow, separatorRow, expiresRow, iconColumn, textColumn, rightColumn,
					iconImage, nameLabel, detailsStack,
					checkAmountLabel, processingTimeLabel,
					contractTermLabel, separator, expiresLabel
				})
				{
					NameScope.SetNameScope(element, nameScope);
				}

				// Spacing is zero, so the row heights and column widths alone set the layout,
				// inside the scaled padding.
				grid.ColumnSpacing = 0d;
				grid.RowSpacing = 0d;
				grid.Padding = ScaleThickness(new Thickness(25, 15, 25, 0));

				// The rows are 20, star, 1 and 50 before scaling. The star details row takes
				// whatever height the three fixed rows leave.
				headerRow.Height = ScaleGridLength(20);
				grid.RowDefinitions.Add(headerRow);
				detailsRow.Height = GridLength.Star;
				grid.RowDefinitions.Add(detailsRow);
				separatorRow.Height = ScaleGridLength(1);
				grid.RowDefinitions.Add(separatorRow);
				expiresRow.Height = ScaleGridLength(50);
				grid.RowDefinitions.Add(expiresRow);

				// The columns are 55, star and 85 before scaling, so the text column stretches
				// between a fixed logo column and a fixed right column.
				iconColumn.Width = ScaleGridLength(55);
				grid.ColumnDefinitions.Add(iconColumn);
				textColumn.Width = GridLength.Star;
				grid.ColumnDefinitions.Add(textColumn);
				rightColumn.Width = ScaleGridLength(85);
				grid.ColumnDefinitions.Add(rightColumn);

				// Sponsor logo
				Grid.SetRowSpan(iconImage, 2);
				// The logo and the name both use the same Id. Tag "Icon" is set only on the logo's
				// extension.
				iconElement.Path = "Value";
				iconElement.Tag = "Icon";
				iconElement.Id = "This.SponsorshipId";
				iconImage.SetBinding(Xamarin.Forms.Image.SourceProperty,
					ProvideBinding(iconElement, nameScope, Xamarin.Forms.Image.SourceProperty, iconImage, grid));
				iconImage.HorizontalOptions = LayoutOptions.Start;
				iconImage.VerticalOptions = LayoutOptions.Start;
				grid.Children.Add(iconImage);

				// Sponsor name
				Grid.SetColumn(nameLabel, 1);
				// ToUpper is set on this extension, so the name is upper-cased as part of the
				// binding.
				nameElement.Path = "Value";
				nameElement.ToUpper = true;
				nameElement.Id = "This.SponsorshipId";
				nameLabel.SetBinding(Label.TextProperty,
					ProvideBinding(nameElement, nameScope, Label.TextProperty, nameLabel, grid));
				nameLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				nameLabel.FontSize = Scale(14);
				// The targets go from innermost to outermost, nameLabel then grid, so the resource
				// lookup starts at the label.
				nameLabel.TextColor = (Color)ProvideResource("DarkPurple", nameScope, Label.TextColorProperty, nameLabel, grid);
				nameLabel.Margin = ScaleThickness(new Thickness(10, 0, 0, 0));
				grid.Children.Add(nameLabel);

				// Contract details
				detailsStack.Spacing = Scale(3);
				// Row 1, starting at column 1 and spanning two columns, puts the details under the
				// name across both the text and right columns, but not under the logo, which
				// already fills rows 0 and 1 of column 0.
				Grid.SetRow(detailsStack, 1);
				Grid.SetColumn(detailsStack, 1);
				Grid.SetColumnSpan(detailsStack, 2);
				detailsStack.Margin = ScaleThickness(new Thickness(10, 0, 0, 15));

				// detailsStack sits between the label and the grid in the targets because the
				// label is nested inside the stack.
				checkAmountLabel.TextColor = (Color)ProvideResource("DarkGrayText", nameScope, Label.TextColorProperty, checkAmountLabel, detailsStack, grid);
				checkAmountLabel.FontSize = Scale(11);
				// Each detail label has three parts: a localized caption, a literal ": "
				// separator, and the bound value in Value3.
				checkAmountLabel.SetValue(MultiLabel.Value1Property, Localize("CheckAmount"));
				checkAmountLabel.SetValue(MultiLabel.Value2Property, ": ");
				checkAmountElement.Path = "Value";
				checkAmountElement.Id = "Player.System.PR.Sponsorship.SponsorshipLink.Value.CheckAmount";
				checkAmountLabel.SetBinding(MultiLabel.Value3Property,
					ProvideBinding(checkAmountElement, nameScope, MultiLabel.Value3Property, checkAmountLabel, detailsStack, grid));
				detailsStack.Children.Add(checkAmountLabel);

				processingTimeLabel.TextColor = (Color)ProvideResource("DarkGrayText", nameScope, Label.TextColorProperty, processingTimeLabel, detailsStack, grid);
				processingTimeLabel.FontSize = Scale(11);
				processingTimeLabel.SetValue(MultiLabel.Value1Property, Localize("CheckProcess"));
				processingTimeLabel.SetValue(MultiLabel.Value2Property, ": ");
				processingTimeElement.Path = "Value";
				processingTimeElement.Id = "Player.System.PR.Sponsorship.SponsorshipLink.Value.BaseProcessingTime";
				processingTimeLabel.SetBinding(MultiLabel.Value3Property,
					ProvideBinding(processingTimeElement, nameScope, MultiLabel.Value3Property, processingTimeLabel, detailsStack, grid));
				detailsStack.Children.Add(processingTimeLabel);

				contractTermLabel.TextColor = (Color)ProvideResource("DarkGrayText", nameScope, Label.TextColorProperty, contractTermLabel, detailsStack, grid);
				contractTermLabel.FontSize = Scale(11);
				contractTermLabel.SetValue(MultiLabel.Value1Property, Localize("ContractTerm"));
				contractTermLabel.SetValue(MultiLabel.Value2Property, ": ");
				contractTermElement.Path = "Value";
				contractTermElement.Id = "Player.System.PR.Sponsorship.ContractTerm";
				contractTermLabel.SetBinding(MultiLabel.Value3Property,
					ProvideBinding(contractTermElement, nameScope, MultiLabel.Value3Property, contractTermLabel, detailsStack, grid));
				detailsStack.Children.Add(contractTermLabel);
				// The stack joins the grid only after its three labels have been added.
				grid.Children.Add(detailsStack);

				// Separator
				Grid.SetRow(separator, 2);
				// The separator spans all three columns, and its scaled height of 1 matches the
				// scaled height of the row that holds it.
				Grid.SetColumnSpan(separator, 3);
				separator.HeightRequest = Scale(1);
				separator.BackgroundColor = (Color)ProvideResource("Opacity10", nameScope, VisualElement.BackgroundColorProperty, separator, grid);
				grid.Children.Add(separator);

				// Contract expiry countdown
				Grid.SetRow(expiresLabel, 3);
				Grid.SetColumnSpan(expiresLabel, 3);
				expiresLabel.HorizontalTextAlignment = TextAlignment.Center;
				expiresLabel.VerticalTextAlignment = TextAlignment.Center;
				// The caption is upper-cased here through Localize's toUpper flag, while the
				// name's upper-casing is done by its ElementExtension.
				expiresLabel.SetValue(MultiLabel.Value1Property, Localize("ContractExpiresIn", true));
				expiresLabel.SetValue(MultiLabel.Value2Property, " ");
				expiresElement.Path = "TimeRemaining";
				// The target here is the extension object itself, not a bindable element, so the
				// Converter PropertyInfo of BindingExtension is passed instead of a
				// BindableProperty.
				expiresElement.Converter = (IValueConverter)ProvideResource("time", nameScope,
					typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter"), expiresElement, expiresLabel, grid);
				// The converter, trigger and Id are all set before ProvideBinding is called below.
				expiresElement.Trigger = "Player.System.PR.Sponsorship.Status.Value";
				expiresElement.Id = "NBALife.Player.System.PR.Sponsorship.ContractExpires.Value";
				expiresLabel.SetBinding(MultiLabel.Value3Property,
					ProvideBinding(expiresElement, nameScope, MultiLabel.Value3Property, expiresLabel, grid));
				expiresLabel.TextColor = (Color)ProvideResource("DarkGrayText", nameScope, Label.TextColorProperty, expiresLabel, grid);
				expiresLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
				expiresLabel.FontSize = Scale(8);
				grid.Children.Add(expiresLabel);

				return grid;
			}

			/// <summary>
			/// The scale helpers pass a null service provider, so these extensions get no target or
			/// name-scope context. A new extension is made on each call.
			/// </summary>
			private static double Scale(double value)
			{
				var extension = new ScaleExtension { Value = value };
				return ((IMarkupExtension<double>)extension).ProvideValue(null);
			}

			private static Thickness ScaleThickness(Thickness value)
			{
				var extension = new ScaleThicknessExtension { Value = value };
				return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
			}

			private static GridLength ScaleGridLength(double value)
			{
				// new GridLength(double) makes an absolute length, so every scaled row and column
				// gets a fixed size, and only the star entries stretch.
				var extension = new ScaleGridLengthExtension { Value = new GridLength(value) };
				return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
			}

			/// <summary>
			/// ToUpper is set only when asked for, so the default call leaves the localized text in
			/// its own case.
			/// </summary>
			private static string Localize(string id, bool toUpper = false)
			{
				var extension = new LocalizeExtension { Id = id };
				if (toUpper)
				{
					extension.ToUpper = true;
				}
				return ((IMarkupExtension<string>)extension).ProvideValue(null);
			}

			private BindingBase ProvideBinding(ElementExtension extension, INameScope nameScope, object property, params object[] targets)
			{
				// The targets listed by the caller become the start of the target chain built by
				// CreateServiceProvider.
				return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(nameScope, property, targets));
			}

			private object ProvideResource(string key, INameScope nameScope, object property, params object[] targets)
			{
				var extension = new Xamarin.Forms.Xaml.StaticResourceExtension { Key = key };
				// The result is returned as object, and callers cast it to Color or
				// IValueConverter, so a resource of another type fails at that cast.
				return ((IMarkupExtension)extension).ProvideValue(CreateServiceProvider(nameScope, property, targets));
			}

			private IServiceProvider CreateServiceProvider(INameScope nameScope, object property, object[] targets)
			{
				// The targets come first and parentValues follow. For example, targets of
				// checkAmountLabel, detailsStack and grid plus two parentValues give a five-entry
				// chain with the label at index 0, which SimpleValueTargetProvider treats as the
				// target object.
				var chain = new object[targets.Length + parentValues.Length];
				Array.Copy(targets, 0, chain, 0, targets.Length);
				Array.Copy(parentValues, 0, chain, targets.Length, parentValues.Length);

				var provider = new Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				provider.Add(typeof(IProvideValueTarget), new Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider(chain, property));
				// The INameScopeProvider interface type is found by name among the interfaces
				// NameScopeProvider implements, and the provider is registered under that type so
				// extensions can request the shared scope.
				provider.Add(typeof(Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new Xamarin.Forms.Xaml.Internals.NameScopeProvider { NameScope = nameScope });
				return provider;
			}
		}
	}
}
