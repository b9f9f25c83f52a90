/*
 * Builds a themed screen in code with three parts: a treatment card bound to the player's physical
 * treatment link, a fallback card whose visibility is converted from TreatmentsLeft against "0",
 * and a list of rest activities. The constructor calls InitializeComponent, which creates each
 * view through small helpers that run markup extensions by hand. ValueTarget supplies the provider
 * that resource and binding extensions resolve against, while the scale and localize helpers pass
 * none.
 */
using System;
using System.Windows.Input;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;
using ProgressBar = WelneRel.Forms.Xaml.ProgressBar;

namespace WelneRel.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HealthRestBoostListFragment : MaskedContentView
	{
		public HealthRestBoostListFragment()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Builds the screen in code. Resources must be assigned first: the later StaticResource
		/// lookups for "greaterThanConverter" depend on it, while other keys such as "equals" must
		/// come from resources found through this view.
		/// </summary>
		private void InitializeComponent()
		{
			this.Resources = new ResourceDictionary ();
			this.Resources.Add ( "greaterThanConverter", new GreaterThanConverter () );
			this.SetValue(Theme.TutorialIdProperty, "Tutorial-Health-Rest");
			this.SetValue (Theme.StartColorProperty, StaticResource<object>("HealthStartColor"));
			this.SetValue (Theme.EndColorProperty, StaticResource<object>("HealthEndColor"));
			this.SetValue (Theme.AngleProperty, -55d);
			this.StyleId = "HealthRest";

			Label treatmentTitle = new Label
			{
				Text = Localize(new LocalizeExtension
				{
					ToUpper = true,
					Id = "Treatment",
				}),
				FontSize = Scale(14),
				Margin = ScaleThickness("25,15,25,0"),
			};
			treatmentTitle.SetValue(Fonts.FontTypeProperty, FontType.Italic);

			BoxView treatmentLine = new BoxView
			{
				HeightRequest = Scale(1),
				BackgroundColor = StaticResource<Color>("Opacity20"),
				Margin = ScaleThickness("25,2,25,0"),
			};

			Button treatmentButton = new Button
			{
				Margin = ScaleThickness("20,10,20,1"),
				BorderColor = StaticResource<Color>("WhiteOpacity20"),
				BackgroundColor = Xamarin.Forms.Color.White,
				VerticalOptions = LayoutOptions.Center,
			};
			treatmentButton.SetValue(Button.ElementIdProperty, "Health-Rest-Treatment");
			treatmentButton.SetValue(Button.ArrowTranslateYProperty, Scale(100));
			Bind(treatmentButton, VisualElement.IsVisibleProperty, new ElementExtension
			{
				Path = "Value",
				Converter = StaticResource<IValueConverter>("greaterThanConverter"),
				ConverterParameter = "0",
				Id = "Player.System.Health.HealthCoachPhysicalTreatmentLink.Value.TreatmentsLeft",
			});
			Bind(treatmentButton, BindableObject.BindingContextProperty, new ElementExtension
			{
				Path = "Value",
				Id = "Player.System.Health.HealthCoachPhysicalTreatmentLink",
			});
			treatmentButton.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness("10,15"));
			treatmentButton.SetValue(Border.BorderRadiusProperty, Scale(6));
			treatmentButton.SetValue(Border.BorderWidthProperty, Scale(3));
			NavigateExtension back = new NavigateExtension
			{
				Operation = NavigationOperation.Back,
			};
			ActionExtension start = new ActionExtension
			{
				Command = ((IMarkupExtension<ICommand>)back).ProvideValue(ValueTarget(treatmentButton, Button.CommandProperty)),
				Id = "This.Start",
			};
			treatmentButton.SetValue(Button.CommandProperty, ((IMarkupExtension<ICommand>)start).ProvideValue(ValueTarget(treatmentButton, Button.CommandProperty)));

			Grid treatmentGrid = new Grid
			{
				VerticalOptions = LayoutOptions.Center,
				RowSpacing = 0,
				RowDefinitions =
				{
					new RowDefinition{ Height = ScaleGridLength("20") },
					new RowDefinition{ Height = ScaleGridLength("18") },
					new RowDefinition{ Height = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("Auto") },
					new RowDefinition{ Height = ScaleGridLength("25") }
				},
				ColumnDefinitions =
				{
					new ColumnDefinition{ Width = ScaleGridLength("80") },
					new ColumnDefinition{ Width = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString("*") },
				},
			};

			StackLayout treatmentInfo = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.Center,
			};
			Grid.SetRowSpan(treatmentInfo, 4);

			TintedImage treatmentIcon = new TintedImage
			{
				TintColor = StaticResource<Color>("DarkPurple"),
				Margin = ScaleThickness("0,0,0,5"),
			};
			Bind(treatmentIcon, Image.SourceProperty, new ElementExtension
			{
				Path = "Id",
				Tag = "Icon",
			});

			MultiLabel treatmentGain = new MultiLabel
			{
				TextColor = StaticResource<Color>("DarkPurple"),
				FontSize = Scale(15),
				HorizontalTextAlignment = TextAlignment.Center,
				Margin = ScaleThickness("0,0,0,5"),
			};
			Bind(treatmentGain, MultiLabel.Value1Property, new ElementExtension
			{
				Path = "Value",
				Id = "This.BaseTreatmentGain",
			});
			treatmentGain.SetValue(Fonts.FontTypeProperty, FontType.Bold);

			ProgressBar progressBar = new ProgressBar
			{
				WidthRequest = Scale(50),
				HorizontalOptions = LayoutOptions.Center,
				HeightRequest = Scale(13),
				BackgroundColor = StaticResource<Color>("Opacity20"),
				BarColor = StaticResource<Color>("CollectButtonStart"),
				BarBorderColor = StaticResource<Color>("WhiteOpacity20"),
				VerticalOptions = LayoutOptions.Center,
			};
			progressBar.SetValue(ProgressBar.MinimumProperty, 0d);
			Bind(progressBar, ProgressBar.MaximumProperty, new ElementExtension
			{
				Path = "Value",
				Id = "Player.System.Health.HealthCoachPhysicalTreatmentLink.Value.TreatmentAmount",
			});
			Bind(progressBar, ProgressBar.ValueProperty, new ElementExtension
			{
				Path = "Value",
				Id = "Player.System.Health.HealthCoachPhysicalTreatmentLink.Value.TreatmentsLeft",
			});
			progressBar.SetValue(ProgressBar.CornerRadiusProperty, Scale(8));
			progressBar.SetValue(ProgressBar.BorderWidthProperty, Scale(2));

			MultiLabel treatments = new MultiLabel
			{
				TextColor = StaticResource<Color>("DarkPurple"),
				HorizontalOptions = Xamarin.Forms.LayoutOptions.Center,
				FontSize = Scale(10),
			};
			Bind(treatments, MultiLabel.Value1Property, new ElementExtension
			{
				Path = "Value",
				Id = "Player.System.Health.HealthCoachPhysicalTreatmentLink.Value.TreatmentsLeft",
			});
			treatments.SetValue(MultiLabel.Value2Property, "/");
			Bind(treatments, MultiLabel.Value3Property, new ElementExtension
			{
				Path = "Value",
				Id = "Player.System.Health.HealthCoachPhysicalTreatmentLink.Value.TreatmentAmount",
			});
			treatments.SetValue(Fonts.FontTypeProperty, FontType.Bold);

			treatmentInfo.Children.Add(treatmentIcon);
			treatmentInfo.Children.Add(treatmentGain);
			treatmentInfo.Children.Add(progressBar);
			treatmentInfo.Children.Add(treatments);

			Label treatmentName = new Label
			{
				VerticalTextAlignment = TextAlignment.Center,
				FontSize = Scale(14),
				TextColor = StaticResource<Color>("DarkPurple"),
			};
			Grid.SetColumn(treatmentName, 1);
			Bind(treatmentName, Label.TextProperty, new ElementExtension
			{
				Path = "Id",
				ToUpper = true,
			});
			treatmentName.SetValue(Fonts.FontTypeProperty, FontType.Italic);

			MultiLabel treatmentsRemaining = new MultiLabel
			{
				VerticalTextAlignment = TextAlignment.Start,
				FontSize = Scale(11),
				TextColor = StaticResource<Color>("DarkPurple"),
				Margin = ScaleThickness("0,-3,0,0"),
			};
			Grid.SetColumn(treatmentsRemaining, 1);
			Grid.SetRow(treatmentsRemaining, 1);
			Bind(treatmentsRemaining, MultiLabel.Value1Property, new ElementExtension
			{
				Path = "Value",
				Id = "Player.System.Health.HealthCoachPhysicalTreatmentLink.Value.TreatmentsLeft",
			});
			treatmentsRemaining.SetValue(MultiLabel.Value2Property, " ");
			treatmentsRemaining.SetValue(MultiLabel.Value3Property, Localize(new LocalizeExtension
			{
				ToUpper = true,
				Id = "Remaining",
			}));
			treatmentsRemaining.SetValue(Fonts.FontTypeProperty, FontType.Bold);

			Label treatmentDescription = new Label
			{
				VerticalTextAlignment = TextAlignment.Start,
				FontSize = Scale(12),
				TextColor = StaticResource<Color>("LighterGrayText"),
			};
			Grid.SetColumn(treatmentDescription, 1);
			Grid.SetRow(treatmentDescription, 2);
			Bind(treatmentDescription, Label.TextProperty, new ElementExtension
			{
				Path = "Id",
				Tag = "Description",
			});

			Label durationLabel = new Label
			{
				FontSize = Scale(12),
				TextColor = StaticResource<Color>("DarkPurple"),
			};
			Bind(durationLabel, Label.TextProperty, new ElementExtension
			{
				Path = "Value",
				Id = "This.TeatmentDuration",
			});
			durationLabel.SetValue(Fonts.FontTypeProperty, FontType.Bold);

			StackLayout durationLayout = new StackLayout
			{
				Orientation = Xamarin.Forms.StackOrientation.Horizontal,
				VerticalOptions = LayoutOptions.End,
				Spacing = Scale(5),
				Children =
				{
					new TintedImage
					{
						Source = new ImageSourceConverter().ConvertFromInvariantString("StopwatchIcon") as FileImageSource,
						TintColor = StaticResource<Color>("DarkPurple"),
					},
					durationLabel,
				}
			};
			Grid.SetRow(durationLayout, 3);
			Grid.SetColumn(durationLayout, 1);

			treatmentGrid.Children.Add(treatmentInfo);
			treatmentGrid.Children.Add(treatmentName);
			treatmentGrid.Children.Add(treatmentsRemaining);
			treatmentGrid.Children.Add(treatmentDescription);
			treatmentGrid.Children.Add(durationLayout);
			treatmentButton.Children.Add(treatmentGrid);

			Label usedAllLabel = new Label
			{
				Text = Localize(new LocalizeExtension
				{
					ToUpper = true,
					Id = "UsedAllTreatments",
				}),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = StaticResource<Color>("DarkPurple"),
				FontSize = Scale(14),
			};
			usedAllLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);

			Label moreTreatmentsLabel = new Label
			{
				Text = Localize(new LocalizeExtension
				{
					Id = "MoreHealthCoachTreatments",
				}),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = StaticResource<Color>("DarkPurple"),
				FontSize = Scale(12),
			};

			Border noTreatmentsBorder = new Border
			{
				Margin = ScaleThickness("20,15,20,8"),
				HeightRequest = Scale(88),
				BorderColor = StaticResource<Color>("WhiteOpacity20"),
				BackgroundColor = Xamarin.Forms.Color.White,
				VerticalOptions = LayoutOptions.Center,
			};
			Bind(noTreatmentsBorder, VisualElement.IsVisibleProperty, new ElementExtension
			{
				Path = "Value",
				Converter = StaticResource<IValueConverter>("equals"),
				ConverterParameter = "0",
				Id = "Player.System.Health.HealthCoachPhysicalTreatmentLink.Value.TreatmentsLeft",
			});
			noTreatmentsBorder.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness("10,10"));
			noTreatmentsBorder.SetValue(Border.BorderRadiusProperty, Scale(6));
			noTreatmentsBorder.SetValue(Border.BorderWidthProperty, Scale(3));
			noTreatmentsBorder.Children.Add(new StackLayout
			{
				VerticalOptions = LayoutOptions.Center,
				Children =
				{
					usedAllLabel,
					moreTreatmentsLabel
				}
			});

			Label activitiesTitle = new Label
			{
				Text = Localize(new LocalizeExtension
				{
					ToUpper = true,
					Id = "Activities",
				}),
				FontSize = Scale(14),
				Margin = ScaleThickness("25,10,25,0"),
			};
			activitiesTitle.SetValue(Fonts.FontTypeProperty, FontType.Italic);

			BoxView activitiesLine = new BoxView
			{
				HeightRequest = Scale(1),
				BackgroundColor = StaticResource<Color>("Opacity20"),
				Margin = ScaleThickness("25,2,25,0"),
			};

			ListView listView = new ListView
			{
				RowHeight = ((IMarkupExtension<int>)new ScaleIntExtension { Value = 110 }).ProvideValue(null),
				BackgroundColor = Xamarin.Forms.Color.Transparent,
				SeparatorVisibility = SeparatorVisibility.None,
				ItemTemplate = new Xamarin.Forms.DataTemplate(() =>
				{
					Image icon = new Image()
					{
						Margin = new Thickness(0, 0, 0, 5),
					};
					Bind(icon, Image.SourceProperty, new ElementExtension
					{
						Path = "Id",
						Tag = "Icon",
					});

					var boostLabel = new Label
					{
						VerticalTextAlignment = TextAlignment.Center,
						FontSize = 14,
						TextColor = StaticResource<Color>("DarkPurple"),
					};
					Bind(boostLabel, Label.TextProperty, new ElementExtension
					{
						Path = "Id",
					});
					boostLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
					return new ViewCell
					{
						View = new StackLayout
						{
							Children =
							{
								icon,
								boostLabel
							}
						}
					};
				}),
				Footer = new BoxView
				{
					HeightRequest = Scale(100),
				},
			};
			Bind(listView, ListView.ItemsSourceProperty, new ElementExtension
			{
				Path = "Elements",
				Filter = "Type",
				FilterParameter = "Rest",
				Id = "DalvaVan.Game.Systems.Health.Activities.ActivityList",
			});

			this.Content = new StackLayout
			{
				Spacing = 0,
				Children =
				{
					treatmentTitle,
					treatmentLine,
					treatmentButton,
					noTreatmentsBorder,
					activitiesTitle,
					activitiesLine,
					listView
				}
			};
		}

		/// <summary>
		/// Registers only IProvideValueTarget, with no name scope or other service, so any
		/// extension given this provider sees just the target, the property and this view.
		/// </summary>
		private IServiceProvider ValueTarget(object target, object property)
		{
			XamlServiceProvider serviceProvider = new XamlServiceProvider();
			// The object array gives the target plus this view, so lookups that walk that chain
			// reach this view's Resources.
			serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(new object[] { target, this }, property));
			return serviceProvider;
		}

		/// <summary>
		/// Resolves the key with this view as target and a null property, whichever element later
		/// receives the value.
		/// </summary>
		private T StaticResource<T>(string key)
		{
			StaticResourceExtension extension = new StaticResourceExtension { Key = key };
			// The resolved value is cast unchecked, so a key holding another type throws here.
			return (T)((IMarkupExtension)extension).ProvideValue(ValueTarget(this, null));
		}

		private void Bind(BindableObject target, BindableProperty property, ElementExtension element)
		{
			// The extension builds the binding with the real target and property in view, and
			// SetBinding attaches it.
			target.SetBinding(property, ((IMarkupExtension<BindingBase>)element).ProvideValue(ValueTarget(target, property)));
		}

		private static double Scale(double value)
		{
			// Passes no service provider, so the scale extensions must not need one.
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
		}

		private static Thickness ScaleThickness(string value)
		{
			// The text is parsed first. For example, "25,15,25,0" gives left 25, top 15, right 25
			// and bottom 0, and "10,15" gives 10 on each side and 15 above and below, before
			// scaling.
			ScaleThicknessExtension extension = new ScaleThicknessExtension
			{
				Value = (Thickness)new ThicknessTypeConverter().ConvertFromInvariantString(value),
			};
			return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
		}

		private static GridLength ScaleGridLength(string value)
		{
			// "80" parses as an absolute length of 80 and is then scaled. Star and Auto rows skip
			// this helper.
			ScaleGridLengthExtension extension = new ScaleGridLengthExtension
			{
				Value = (GridLength)new GridLengthTypeConverter().ConvertFromInvariantString(value),
			};
			return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
		}

		private static string Localize(LocalizeExtension extension)
		{
			// A null provider is passed, so the extension works from its own Id and ToUpper alone.
			return ((IMarkupExtension<string>)extension).ProvideValue(null);
		}
	}
}
