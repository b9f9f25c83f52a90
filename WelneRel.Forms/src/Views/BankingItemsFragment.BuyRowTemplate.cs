/*
 * Builds in code a list row for an item, with a tinted icon, a name and description, and an action
 * button that shows a cost, all inside a white rounded border. Markup extensions are resolved
 * straight away with no service provider. The Bind and Set helpers return their target, so each
 * setting can be applied inside the object initializers. Colors and a converter are found by key,
 * first on this view and its parents and then in the application resources.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BankingItemsFragment : MaskedContentView
	{
		/// <summary>
		/// Every FindResource call runs when this method runs. If it is called before the view has
		/// parents, only this view's own resources and the application resources can be found.
		/// </summary>
		private object LoadDataTemplate()
		{
			// The icon grid is kept in a variable because the button below takes the same instance
			// as ViewToAnimate. When added to the outer grid with no position, it falls in column
			// 0, row 0.
			var grid = new Grid
			{
				Children = 
				{
					Bind(new TintedImage()
					{
						TintColor = (Color)FindResource("Gray")
					}, Xamarin.Forms.Image.SourceProperty, new ElementExtension()
					{
						Path = "Id",
						Tag = "Icon"
					}),
				}
			};

			return new ViewCell()
			{
				View = new Border
				{					
					Margin = Provide(new ScaleThicknessExtension(){Value = new Thickness(0, 3, 0, 3)}),
					BorderRadius = Provide(new ScaleExtension(){Value = 10}),
					BorderWidth = Provide(new ScaleExtension(){Value = 4}),
					Padding = Provide(new ScaleThicknessExtension(){Value = new Thickness(10, 10, 10, 10)}),
					BackgroundColor = Color.White,
					BorderColor = (Color)FindResource("Opacity20"),
					Children = 
					{
						new Grid()
						{
							// The icon column (70) and button column (85) have fixed widths after
							// scaling, and the middle text column takes the rest.
							ColumnDefinitions =
							{								
								new ColumnDefinition(){Width = Provide(new ScaleGridLengthExtension(){Value = new GridLength(70)})},
								new ColumnDefinition(),
								new ColumnDefinition(){Width = Provide(new ScaleGridLengthExtension(){Value = new GridLength(85)})}
							},
							Children =
							{
								grid,
								{new StackLayout()
									{
										// The (view, 1, 0) entry uses the grid's Add(view, left,
										// top) overload, which puts this stack in column 1, row 0.
										VerticalOptions = LayoutOptions.Center,
										Children = 
										{
											Set(Bind(new Label()
											{											
												FontSize = Provide(new ScaleExtension(){Value = 12}),
												TextColor = (Color)FindResource("DarkGrayText")
											}, Label.TextProperty, new ElementExtension()
											{
												Path = "Id",														
												ToUpper = true
											}), Fonts.FontTypeProperty, (FontType?)FontType.Bold),
											Bind(new Label()
											{
												TextColor = (Color)FindResource("DarkGrayText"),
												FontSize = Provide(new ScaleExtension(){Value = 10})
											}, Label.TextProperty, new ElementExtension()
											{
												Path = "Id", 
												Tag ="Description"
											})
										}
									},
									1, 0
								},
								{new BuyAndUseButton()
									{
										// Placed in column 2 by the (view, 2, 0) entry that
										// follows. It animates the icon grid from column 0, not
										// itself.
										HorizontalOptions = LayoutOptions.Center,
										PlaySound = SoundFile.UseItem,
										ViewToAnimate = grid,
										WidthRequest = Provide(new ScaleExtension(){Value = 80}),
										HeightRequest = Provide(new ScaleExtension(){Value = 45}),
										Command = Provide(new ActionExtension()
										{
											Id = "This.BuyAndUse"
										}),
										VerticalOptions = LayoutOptions.Center,
										BorderRadius = Provide(new ScaleExtension(){Value = 8}),
										BorderColor = (Color)FindResource("DarkPurple"),
										BackgroundColor = (Color)FindResource("DarkPurple"),
										Children =
										{
											new StackLayout()
											{
												// With zero spacing, the localized caption sits
												// right on top of the bolt-and-cost row. The cost
												// label's converter comes from the same key lookup.
												Spacing = 0,
												HorizontalOptions = LayoutOptions.Center,
												VerticalOptions = LayoutOptions.Center,
												Children = 
												{
													Set(new Label(){
														Text = Provide(new LocalizeExtension(){
															Tag = "Get",
															ToUpper = true,
															Id = "Use"
														}),
														FontSize = Provide(new ScaleExtension(){Value = 15}),
														TextColor = Color.White
													}, Fonts.FontTypeProperty, (FontType?)FontType.Italic),
													new StackLayout()
													{
														Spacing = Provide(new ScaleExtension(){Value = 2}),
														Orientation = StackOrientation.Horizontal,
														VerticalOptions = LayoutOptions.Center,
														HorizontalOptions = LayoutOptions.Center,
														Children = 
														{
															new WelneRel.Forms.Xaml.Image(){Source = "BoltIcon.png",HorizontalOptions = LayoutOptions.End,VerticalOptions = LayoutOptions.Center},
															Bind(new Label(){
																FontSize = Provide(new ScaleExtension(){Value = 12}), TextColor = Color.White,
																HorizontalTextAlignment = TextAlignment.Center
															}, Label.TextProperty, new ElementExtension(){
																Path = "Value",
																Converter = (IValueConverter)FindResource("numberCompactNoOperators"),
																Id = "This.Cost"
															})
														}
													}
												}													
											}
										}
									},
									2, 0
								}
							}
						}
					}
				}
			};
		}

		/// <summary>
		/// Passes null as the IServiceProvider, so only extensions that need no services can be
		/// resolved this way.
		/// </summary>
		private static T Provide<T>(IMarkupExtension<T> extension)
		{
			return extension.ProvideValue(null);
		}

		/// <summary>
		/// Resolves the binding from the extension, attaches it to the property and returns the
		/// same target, so calls can nest.
		/// </summary>
		private static T Bind<T>(T target, BindableProperty property, IMarkupExtension<BindingBase> extension) where T : BindableObject
		{
			target.SetBinding(property, extension.ProvideValue(null));
			return target;
		}

		/// <summary>
		/// Same pattern for a fixed value. Here it sets the attached FontType property on labels.
		/// </summary>
		private static T Set<T>(T target, BindableProperty property, object value) where T : BindableObject
		{
			target.SetValue(property, value);
			return target;
		}

		/// <summary>
		/// Returns null for a missing key. The (Color) casts in the template then throw when
		/// unboxing, while the IValueConverter cast just yields null.
		/// </summary>
		private object FindResource(string key)
		{
			object value;
			// Walks up from this view through each parent, so the nearest element that defines the
			// key wins.
			for (Xamarin.Forms.Element element = this; element != null; element = element.Parent)
			{
				var visualElement = element as VisualElement;
				if (visualElement != null && visualElement.Resources != null && visualElement.Resources.TryGetValue(key, out value))
					return value;
			}
			// If no element defines the key, application-level resources are checked last.
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
	}
}
