/*
 * Builds, in code, the row shown for an outgoing invite in a direct chat: a white four-column grid
 * with an avatar and level badge, a name and status column, and Profile and Revoke buttons.
 * LoadDataTemplate creates each element and sets its properties directly, passing every size
 * through the Scale helpers. Bindings, commands and static resources come from markup extensions
 * given a service provider built by ServicesFor. That provider's target chain lists the element
 * being set, then its containers out to the grid, then parentValues. Localized text and scaled
 * values are provided with no service provider at all.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	public partial class DirectChatView : Grid
	{
		private sealed partial class OutgoingInviteTemplate
		{
			/// <summary>
			/// Returns a new element tree on every call, so no row shares controls with another.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var grid = new Grid ();
				grid.BackgroundColor = Color.White;
				// Thickness(5, 10) means 5 units left and right and 10 top and bottom, before
				// scaling.
				grid.Padding = ScaleThickness (new Thickness (5, 10));
				// Layout is one fixed 60-unit row over four columns: 50 for the avatar, a star
				// column taking the remaining width for the name and status, and 60 each for the
				// two buttons.
				grid.RowDefinitions.Add (new RowDefinition { Height = ScaleGridLength (new GridLength (60)) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (50)) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = GridLength.Star });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (60)) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = ScaleGridLength (new GridLength (60)) });

				var avatar = new Xaml.Image ();
				// No column is set, so the avatar sits in column 0; the binding resolves
				// "This.Avatar" against the chain avatar, grid.
				avatar.SetBinding (Xamarin.Forms.Image.SourceProperty, Provide<BindingBase> (new Xaml.ElementExtension { Path = "Value", Id = "This.Avatar" }, Xamarin.Forms.Image.SourceProperty, avatar, grid));
				avatar.VerticalOptions = LayoutOptions.Start;
				avatar.HorizontalOptions = LayoutOptions.Start;
				grid.Children.Add (avatar);

				// The badge shares column 0 with the avatar; End alignment on both axes puts it at
				// the cell's lower right while the avatar keeps the upper left.
				var levelBadge = new Xaml.Border ();
				levelBadge.VerticalOptions = LayoutOptions.End;
				levelBadge.HorizontalOptions = LayoutOptions.End;
				levelBadge.WidthRequest = Scale (18);
				levelBadge.HeightRequest = Scale (18);
				levelBadge.SetValue (Xaml.Border.BorderColorProperty, Color.White);
				levelBadge.SetValue (Xaml.Border.BorderWidthProperty, Scale (3));
				// The radius of 9 is half the requested 18 width and height, which makes the badge
				// round.
				levelBadge.SetValue (Xaml.Border.BorderRadiusProperty, Scale (9));
				levelBadge.BackgroundColor = (Color)ProvideResource ("DarkPurple", VisualElement.BackgroundColorProperty, levelBadge, grid);

				var level = new Label ();
				// The target list mirrors the nesting: level inside levelBadge inside grid.
				level.SetBinding (Label.TextProperty, Provide<BindingBase> (new Xaml.ElementExtension { Path = "Value", Id = "This.Level" }, Label.TextProperty, level, levelBadge, grid));
				level.FontSize = Scale (8);
				level.TextColor = Color.White;
				level.HorizontalTextAlignment = TextAlignment.Center;
				level.VerticalTextAlignment = TextAlignment.Center;
				level.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.LatoItalic);
				levelBadge.Children.Add (level);
				grid.Children.Add (levelBadge);

				var info = new StackLayout ();
				Grid.SetColumn (info, 1);
				info.VerticalOptions = LayoutOptions.Center;
				info.Spacing = 0;

				var nameRow = new StackLayout ();
				nameRow.Orientation = StackOrientation.Horizontal;
				nameRow.Spacing = Scale (2);

				var crewIcon = new Xamarin.Forms.Image ();
				// The crew icon is a fixed file and is not bound to the row's data.
				crewIcon.Source = ImageSource.FromFile ("NoCrew.png");
				crewIcon.WidthRequest = Scale (15);
				crewIcon.HeightRequest = Scale (15);
				crewIcon.HorizontalOptions = LayoutOptions.Center;
				crewIcon.VerticalOptions = LayoutOptions.Center;
				nameRow.Children.Add (crewIcon);

				var name = new Label ();
				name.SetBinding (Label.TextProperty, Provide<BindingBase> (new Xaml.ElementExtension { Path = "Value", Id = "This.Name" }, Label.TextProperty, name, nameRow, info, grid));
				name.LineBreakMode = LineBreakMode.TailTruncation;
				// The "ChatMessage" colour is looked up with the full chain name, nameRow, info,
				// grid.
				name.TextColor = (Color)ProvideResource ("ChatMessage", Label.TextColorProperty, name, nameRow, info, grid);
				name.FontSize = Scale (14);
				name.VerticalTextAlignment = TextAlignment.Center;
				name.HorizontalTextAlignment = TextAlignment.Start;
				nameRow.Children.Add (name);
				info.Children.Add (nameRow);

				var statusRow = new StackLayout ();
				statusRow.Orientation = StackOrientation.Horizontal;
				statusRow.Spacing = Scale (2);

				var statusDot = new Xaml.Border ();
				statusDot.SetValue (Xaml.Border.BorderRadiusProperty, Scale (6));
				statusDot.WidthRequest = Scale (12);
				statusDot.HeightRequest = Scale (12);
				statusDot.VerticalOptions = LayoutOptions.Center;
				// The dot is always Silver and the status text below is always the localized
				// "Offline", so this template shows the same status for every invite.
				statusDot.BackgroundColor = Color.Silver;
				statusRow.Children.Add (statusDot);

				var status = new Label ();
				// ToLower makes the localized word lower case.
				status.Text = ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToLower = true, Id = "Offline" }).ProvideValue (null);
				status.SetValue (Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.LatoItalic);
				status.FontSize = Scale (12);
				status.TextColor = (Color)ProvideResource ("ChatMessage", Label.TextColorProperty, status, statusRow, info, grid);
				status.VerticalTextAlignment = TextAlignment.Start;
				statusRow.Children.Add (status);
				info.Children.Add (statusRow);
				grid.Children.Add (info);

				var profile = new Xaml.Button ();
				Grid.SetColumn (profile, 2);
				profile.SetValue (Xaml.Border.BorderRadiusProperty, Scale (10));
				profile.SetValue (Xaml.Button.FontSizeProperty, Scale (10));
				profile.VerticalOptions = LayoutOptions.Center;
				profile.HorizontalOptions = LayoutOptions.Center;
				profile.HeightRequest = Scale (35);
				profile.WidthRequest = Scale (60);
				profile.BackgroundColor = (Color)ProvideResource ("DarkPurple", VisualElement.BackgroundColorProperty, profile, grid);
				profile.SetValue (Xaml.Button.TextColorProperty, Color.White);
				profile.SetValue (Xaml.Button.TextProperty, ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = "Profile" }).ProvideValue (null));
				// The profile command nests two extensions: the navigation extension is provided
				// first and stored in showStats.Command, then showStats is provided for the
				// button.
				var showStats = new Xaml.ApiCommandExtension ();
				showStats.Parameter = "This.Id";
				var openFame = new Xaml.NavigateExtension ();
				openFame.Mode = Xaml.NavigationMode.Popup;
				openFame.Type = typeof (FamePopup);
				openFame.Operation = Xaml.NavigationOperation.Forward;
				// The target property is the Command property of AsyncCommand, fetched by
				// reflection.
				showStats.Command = Provide<ICommand> (openFame, typeof (Xaml.AsyncCommand).GetProperty ("Command"), showStats, profile, grid);
				// The Url holds a {0} placeholder, and Parameter names "This.Id".
				showStats.Url = "players/{0}/stats";
				profile.SetValue (Xaml.Button.CommandProperty, Provide<ICommand> (showStats, Xaml.Button.CommandProperty, profile, grid));
				grid.Children.Add (profile);

				var revoke = new Xaml.Button ();
				Grid.SetColumn (revoke, 3);
				revoke.SetValue (Xaml.Border.BorderRadiusProperty, Scale (10));
				revoke.SetValue (Xaml.Button.FontSizeProperty, Scale (10));
				revoke.VerticalOptions = LayoutOptions.Center;
				revoke.HorizontalOptions = LayoutOptions.Center;
				revoke.HeightRequest = Scale (35);
				revoke.WidthRequest = Scale (60);
				revoke.BackgroundColor = (Color)ProvideResource ("DarkPurple", VisualElement.BackgroundColorProperty, revoke, grid);
				revoke.SetValue (Xaml.Button.TextColorProperty, Color.White);
				revoke.SetValue (Xaml.Button.TextProperty, ((IMarkupExtension<string>)new Xaml.LocalizeExtension { ToUpper = true, Id = "Revoke" }).ProvideValue (null));
				// Revoke's command comes from an ActionExtension keyed "This.Revoke" rather than
				// from an API call.
				revoke.SetValue (Xaml.Button.CommandProperty, Provide<ICommand> (new Xaml.ActionExtension { Id = "This.Revoke" }, Xaml.Button.CommandProperty, revoke, grid));
				grid.Children.Add (revoke);

				return grid;
			}

			/// <summary>
			/// Each scaling helper calls its extension's ProvideValue with a null provider, so the
			/// scaled value depends only on the input value.
			/// </summary>
			static double Scale (double value)
			{
				return ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = value }).ProvideValue (null);
			}

			static GridLength ScaleGridLength (GridLength value)
			{
				return ((IMarkupExtension<GridLength>)new Xaml.ScaleGridLengthExtension { Value = value }).ProvideValue (null);
			}

			static Thickness ScaleThickness (Thickness value)
			{
				return ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = value }).ProvideValue (null);
			}

			T Provide<T> (IMarkupExtension<T> extension, object property, params object[] targets)
			{
				return extension.ProvideValue (ServicesFor (property, targets));
			}

			object ProvideResource (string key, object property, params object[] targets)
			{
				return ((IMarkupExtension)new StaticResourceExtension { Key = key }).ProvideValue (ServicesFor (property, targets));
			}

			/// <summary>
			/// Targets come first, then parentValues; for example, four targets (name, nameRow,
			/// info, grid) and two parent values give a six-element array. Each call builds a new
			/// XamlServiceProvider.
			/// </summary>
			IServiceProvider ServicesFor (object property, object[] targets)
			{
				var values = new object[targets.Length + parentValues.Length];
				Array.Copy (targets, 0, values, 0, targets.Length);
				Array.Copy (parentValues, 0, values, targets.Length, parentValues.Length);
				var services = new XamlServiceProvider ();
				services.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (values, property));
				return services;
			}
		}
	}
}
