/*
 * Builds the mailer screen in code. It sets a themed title, pink start and end colors and a home
 * button in the theme's left view, then fills a two-row grid with an inbox count label above a
 * list of messages sorted newest first. Markup extensions are evaluated on the spot through
 * ProvideValue. Those needing context get a service provider holding the shared name scope and an
 * explicit chain of target object and parents. Selecting a message navigates forward to
 * MailerMessageFragment, and the home button navigates back in modal mode.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	public partial class MailerFragment : Grid
	{
		void InitializeComponent ()
		{
			// The same scope instance goes into every service provider below, so all name lookups
			// resolve against this grid.
			var nameScope = new NameScope ();
			NameScope.SetNameScope (this, nameScope);

			// The localized "Mailer" text is upper-cased before it becomes the title.
			SetValue (WelneRel.Forms.Xaml.Theme.TitleProperty, ProvideValue<string> (new WelneRel.Forms.Xaml.LocalizeExtension { ToUpper = true, Id = "Mailer" }));
			SetValue (WelneRel.Forms.Xaml.Theme.StartColorProperty, new StaticResourceExtension { Key = "MailerStartPink" }.ProvideValue (CreateServiceProvider (nameScope, WelneRel.Forms.Xaml.Theme.StartColorProperty, this)));
			SetValue (WelneRel.Forms.Xaml.Theme.EndColorProperty, new StaticResourceExtension { Key = "MailerEndPink" }.ProvideValue (CreateServiceProvider (nameScope, WelneRel.Forms.Xaml.Theme.EndColorProperty, this)));
			SetValue (WelneRel.Forms.Xaml.Theme.AngleProperty, 0d);
			StyleId = "MailerApp";

			var leftView = new Grid ();
			var homeButton = new WelneRel.Forms.Xaml.Button ();
			homeButton.SetValue (WelneRel.Forms.Xaml.Button.ElementIdProperty, "Mailer-Home");
			homeButton.SetValue (WelneRel.Forms.Xaml.Button.ArrowRotateProperty, 180d);
			homeButton.SetValue (WelneRel.Forms.Xaml.Button.ArrowTranslateYProperty, ProvideValue<double> (new WelneRel.Forms.Xaml.ScaleExtension { Value = 26 }));
			// The parent chain is passed explicitly, innermost first, because at this point
			// homeButton is not yet inside leftView and leftView is not yet set on this grid.
			homeButton.SetValue (WelneRel.Forms.Xaml.Button.CommandProperty, ProvideValue<ICommand> (
				new WelneRel.Forms.Xaml.NavigateExtension {
					Mode = WelneRel.Forms.Xaml.NavigationMode.Modal,
					Operation = WelneRel.Forms.Xaml.NavigationOperation.Back,
				},
				CreateServiceProvider (nameScope, WelneRel.Forms.Xaml.Button.CommandProperty, homeButton, leftView, this)));
			homeButton.SetValue (BackgroundColorProperty, Color.Transparent);
			homeButton.SetValue (WidthRequestProperty, ProvideValue<double> (new WelneRel.Forms.Xaml.ScaleExtension { Value = 44 }));

			var homeImage = new WelneRel.Forms.Xaml.Image ();
			homeImage.SetValue (Image.SourceProperty, new ImageSourceConverter ().ConvertFromInvariantString ("Home.png"));
			homeImage.SetValue (View.MarginProperty, ProvideValue<Thickness> (new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = new Thickness (10, 10) }));
			// This Button type has Children, so the image is placed inside it as content.
			homeButton.Children.Add (homeImage);
			leftView.Children.Add (homeButton);
			SetValue (WelneRel.Forms.Xaml.Theme.LeftViewProperty, leftView);

			// Row 0 sizes to the inbox label and row 1 takes all remaining height.
			RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			RowDefinitions.Add (new RowDefinition { Height = new GridLength (1, GridUnitType.Star) });

			var inboxLabel = new WelneRel.Forms.Xaml.MultiLabel ();
			inboxLabel.SetValue (View.MarginProperty, ProvideValue<Thickness> (new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = new Thickness (20, 10, 0, 0) }));
			inboxLabel.SetValue (WelneRel.Forms.Xaml.MultiLabel.Value1Property, ProvideValue<string> (new WelneRel.Forms.Xaml.LocalizeExtension { Id = "Inbox" }));
			inboxLabel.SetValue (WelneRel.Forms.Xaml.MultiLabel.Value2Property, " - (");
			// Together the four values hold the localized word, the literal " - (", the bound
			// Elements.Count and ")". With three messages they read "Inbox", " - (", 3, ")".
			inboxLabel.SetBinding (WelneRel.Forms.Xaml.MultiLabel.Value3Property, ProvideValue<BindingBase> (
				new WelneRel.Forms.Xaml.ElementExtension {
					Path = "Elements.Count",
					Id = "NBALife.Player.Properties.MessageList",
				},
				CreateServiceProvider (nameScope, WelneRel.Forms.Xaml.MultiLabel.Value3Property, inboxLabel, this)));
			inboxLabel.SetValue (WelneRel.Forms.Xaml.MultiLabel.Value4Property, ")");
			inboxLabel.SetValue (Label.FontSizeProperty, ProvideValue<double> (new WelneRel.Forms.Xaml.ScaleExtension { Value = 14 }));
			// The cast is needed because StaticResourceExtension.ProvideValue returns object.
			inboxLabel.TextColor = (Color)new StaticResourceExtension { Key = "DarkGrayText" }.ProvideValue (CreateServiceProvider (nameScope, Label.TextColorProperty, inboxLabel, this));
			Children.Add (inboxLabel);

			var messagesContent = new WelneRel.Forms.Xaml.MaskedContentView ();
			messagesContent.SetValue (Grid.RowProperty, 1);

			var messageList = new ListView ();
			messageList.SetValue (View.MarginProperty, ProvideValue<Thickness> (new WelneRel.Forms.Xaml.ScaleThicknessExtension { Value = new Thickness (10, 0, 10, 0) }));
			// Items are sorted on ReceivedTime.Value read as DateTime, descending, so the newest
			// message comes first. The Trigger names the same element id the items come from.
			messageList.SetBinding (ListView.ItemsSourceProperty, ProvideValue<BindingBase> (
				new WelneRel.Forms.Xaml.ElementExtension {
					Path = "Elements",
					Sort = "ReceivedTime.Value",
					SortType = WelneRel.Forms.Xaml.SortDataType.DateTime,
					SortDirection = WelneRel.Forms.Xaml.SortDirection.Descending,
					Trigger = "NBALife.Player.Properties.MessageList",
					Id = "NBALife.Player.Properties.MessageList",
				},
				CreateServiceProvider (nameScope, ListView.ItemsSourceProperty, messageList, messagesContent, this)));
			messageList.SetValue (ListView.RowHeightProperty, ProvideValue<int> (new WelneRel.Forms.Xaml.ScaleIntExtension { Value = 215 }));

			var readAction = new WelneRel.Forms.Xaml.ActionExtension ();
			readAction.Command = ProvideValue<ICommand> (
				new WelneRel.Forms.Xaml.NavigateExtension {
					Mode = WelneRel.Forms.Xaml.NavigationMode.Fragment,
					Type = typeof (MailerMessageFragment),
					Operation = WelneRel.Forms.Xaml.NavigationOperation.Forward,
				},
				CreateServiceProvider (nameScope, typeof (WelneRel.Forms.Xaml.AsyncCommand).GetProperty ("Command"), readAction, messageList, messagesContent, this));
			readAction.Id = "This.Read";
			// readAction is evaluated as a markup extension, and the ICommand it yields becomes
			// the list's item-selected command.
			messageList.SetValue (WelneRel.Forms.Xaml.Commands.ItemSelectedCommandProperty, ProvideValue<ICommand> (
				readAction,
				CreateServiceProvider (nameScope, WelneRel.Forms.Xaml.Commands.ItemSelectedCommandProperty, messageList, messagesContent, this)));
			messageList.SetValue (BackgroundColorProperty, Color.Transparent);
			messageList.SetValue (ListView.SeparatorVisibilityProperty, SeparatorVisibility.None);

			var messageTemplate = new DataTemplate ();
			// Cells are created later, so the loader keeps the parent chain, with the template
			// first and this grid as root, for each cell it builds.
			var templateLoader = new MessageCellTemplate {
				parentValues = new object[] { messageTemplate, messageList, messagesContent, this },
				root = this,
			};
			((IDataTemplate)messageTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
			messageList.SetValue (ListView.ItemTemplateProperty, messageTemplate);

			// A footer with a scaled height of 100 leaves empty space below the last row.
			var footer = new BoxView ();
			footer.SetValue (VisualElement.HeightRequestProperty, ProvideValue<double> (new WelneRel.Forms.Xaml.ScaleExtension { Value = 100 }));
			messageList.SetValue (ListView.FooterProperty, footer);

			// The list is wrapped in the masked view, which is added last and so occupies row 1.
			messagesContent.SetValue (ContentView.ContentProperty, messageList);
			Children.Add (messagesContent);
		}

		/// <summary>
		/// serviceProvider defaults to null for extensions called here without context, such as
		/// Scale and Localize.
		/// </summary>
		static T ProvideValue<T> (IMarkupExtension<T> extension, IServiceProvider serviceProvider = null)
		{
			return extension.ProvideValue (serviceProvider);
		}

		/// <summary>
		/// targetProperty is typed object so it can take a BindableProperty or, as for readAction,
		/// a PropertyInfo. parentObjects starts with the target object and continues outward.
		/// </summary>
		static IServiceProvider CreateServiceProvider (INameScope nameScope, object targetProperty, params object[] parentObjects)
		{
			var serviceProvider = new XamlServiceProvider ();
			serviceProvider.Add (typeof (IProvideValueTarget), new SimpleValueTargetProvider (parentObjects, targetProperty));
			// The INameScopeProvider interface type is looked up by name from NameScopeProvider.
			serviceProvider.Add (typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
			return serviceProvider;
		}
	}
}
