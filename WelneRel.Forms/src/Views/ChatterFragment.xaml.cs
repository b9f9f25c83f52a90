/*
 * Builds the chat screen in code: themed header, modal back button, and bound message list.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views {
	public partial class ChatterFragment : Grid {
		/// <summary>
		/// The empty-state label's visibility binds Elements.Count, passed with "0" to the "equals"
		/// converter.
		/// </summary>
		private void InitializeComponent() {
			var backButton = new global::WelneRel.Forms.Xaml.Button ();
			var backButtonImage = new global::WelneRel.Forms.Xaml.Image ();
			var messagesLabelTitle = new Xamarin.Forms.Label ();
			var messagesLabelNoEntries = new Xamarin.Forms.Label ();
			var listContent = new Xamarin.Forms.StackLayout ();
			var messagesLayout = new Xamarin.Forms.StackLayout ();
			var scrollView = new Xamarin.Forms.ScrollView ();
			var contentView = new global::WelneRel.Forms.Xaml.MaskedContentView ();
			this._list = new global::WelneRel.Forms.Xaml.ItemsView ();

			var resources = new ResourceDictionary ();
			this.Resources = resources;

			var messageTemplate = new DataTemplate ();
			var messageTemplateLoader = new MessageTemplateLoader ();
			messageTemplateLoader.parentValues = new object[] { messageTemplate, resources, this };
			messageTemplateLoader.root = this;
			((IDataTemplate)messageTemplate).LoadTemplate = messageTemplateLoader.LoadDataTemplate;
			resources.Add ("messageTemplate", messageTemplate);

			var collectionTemplate = new DataTemplate ();
			var collectionTemplateLoader = new CollectionTemplateLoader ();
			collectionTemplateLoader.parentValues = new object[] { collectionTemplate, resources, this };
			collectionTemplateLoader.root = this;
			((IDataTemplate)collectionTemplate).LoadTemplate = collectionTemplateLoader.LoadDataTemplate;
			resources.Add ("collectionTemplate", collectionTemplate);

			var navigationTemplate = new DataTemplate ();
			var navigationTemplateLoader = new NavigationTemplateLoader ();
			navigationTemplateLoader.parentValues = new object[] { navigationTemplate, resources, this };
			navigationTemplateLoader.root = this;
			((IDataTemplate)navigationTemplate).LoadTemplate = navigationTemplateLoader.LoadDataTemplate;
			resources.Add ("navigationTemplate", navigationTemplate);

			var notificationTemplate = new DataTemplate ();
			var notificationTemplateLoader = new NotificationTemplateLoader ();
			notificationTemplateLoader.parentValues = new object[] { notificationTemplate, resources, this };
			notificationTemplateLoader.root = this;
			((IDataTemplate)notificationTemplate).LoadTemplate = notificationTemplateLoader.LoadDataTemplate;
			resources.Add ("notificationTemplate", notificationTemplate);

			var rateAppTemplate = new DataTemplate ();
			var rateAppTemplateLoader = new RateAppTemplateLoader ();
			rateAppTemplateLoader.parentValues = new object[] { rateAppTemplate, resources, this };
			rateAppTemplateLoader.root = this;
			((IDataTemplate)rateAppTemplate).LoadTemplate = rateAppTemplateLoader.LoadDataTemplate;
			resources.Add ("rateAppTemplate", rateAppTemplate);

			var localizeExtension = new global::WelneRel.Forms.Xaml.LocalizeExtension ();
			localizeExtension.ToUpper = true;
			localizeExtension.Id = "Chatter";
			this.SetValue (global::WelneRel.Forms.Xaml.Theme.TitleProperty, ((IMarkupExtension<string>)localizeExtension).ProvideValue (null));
			this.SetValue (global::WelneRel.Forms.Xaml.Theme.AngleProperty, 0d);
			this.SetValue (global::WelneRel.Forms.Xaml.Theme.StartColorProperty, Application.Current.Resources ["BlueText"]);
			this.SetValue (global::WelneRel.Forms.Xaml.Theme.EndColorProperty, Application.Current.Resources ["ProgressBarBorderPurple"]);
			this.StyleId = "ChatterApp";

			backButton.SetValue (global::WelneRel.Forms.Xaml.Button.ElementIdProperty, "Chatter-Home");
			backButton.SetValue (global::WelneRel.Forms.Xaml.Button.ArrowRotateProperty, 180d);
			var scaleExtension = new global::WelneRel.Forms.Xaml.ScaleExtension ();
			scaleExtension.Value = 26d;
			backButton.SetValue (global::WelneRel.Forms.Xaml.Button.ArrowTranslateYProperty, ((IMarkupExtension<double>)scaleExtension).ProvideValue (null));
			var navigateExtension = new global::WelneRel.Forms.Xaml.NavigateExtension ();
			navigateExtension.Mode = global::WelneRel.Forms.Xaml.NavigationMode.Modal;
			navigateExtension.Operation = global::WelneRel.Forms.Xaml.NavigationOperation.Back;
			backButton.SetValue (global::WelneRel.Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<System.Windows.Input.ICommand>)navigateExtension).ProvideValue (null));
			backButton.SetValue (Xamarin.Forms.VisualElement.BackgroundColorProperty, Color.Transparent);
			var widthExtension = new global::WelneRel.Forms.Xaml.ScaleExtension ();
			widthExtension.Value = 44d;
			backButton.SetValue (Xamarin.Forms.VisualElement.WidthRequestProperty, ((IMarkupExtension<double>)widthExtension).ProvideValue (null));
			backButtonImage.SetValue (Xamarin.Forms.Image.SourceProperty, new ImageSourceConverter ().ConvertFromInvariantString ("Home.png"));
			var imageMargin = new global::WelneRel.Forms.Xaml.ScaleThicknessExtension ();
			imageMargin.Value = (Thickness)new Xamarin.Forms.ThicknessTypeConverter ().ConvertFromInvariantString ("10,10");
			backButtonImage.SetValue (Xamarin.Forms.View.MarginProperty, ((IMarkupExtension<Thickness>)imageMargin).ProvideValue (null));
			backButton.Children.Add (backButtonImage);
			this.SetValue (global::WelneRel.Forms.Xaml.Theme.LeftViewProperty, backButton);

			var titleMargin = new global::WelneRel.Forms.Xaml.ScaleThicknessExtension ();
			titleMargin.Value = (Thickness)new Xamarin.Forms.ThicknessTypeConverter ().ConvertFromInvariantString ("20,10,0,10");
			messagesLabelTitle.SetValue (Xamarin.Forms.View.MarginProperty, ((IMarkupExtension<Thickness>)titleMargin).ProvideValue (null));
			var localizeExtension1 = new global::WelneRel.Forms.Xaml.LocalizeExtension ();
			localizeExtension1.Id = "Messages";
			messagesLabelTitle.SetValue (Xamarin.Forms.Label.TextProperty, ((IMarkupExtension<string>)localizeExtension1).ProvideValue (null));
			var scaleExtension1 = new global::WelneRel.Forms.Xaml.ScaleExtension ();
			scaleExtension1.Value = 16d;
			messagesLabelTitle.SetValue (Xamarin.Forms.Label.FontSizeProperty, ((IMarkupExtension<double>)scaleExtension1).ProvideValue (null));
			messagesLabelTitle.TextColor = (Color)Application.Current.Resources ["Gray"];
			messagesLayout.Children.Add (messagesLabelTitle);

			var noEntriesVisibility = new global::WelneRel.Forms.Xaml.ElementExtension ();
			noEntriesVisibility.Path = "Elements.Count";
			noEntriesVisibility.Converter = (IValueConverter)Application.Current.Resources ["equals"];
			noEntriesVisibility.ConverterParameter = "0";
			noEntriesVisibility.Id = "MELTANIALife.Player.Interfaces.CellPhone.Apps.Chatter.MessageList";
			messagesLabelNoEntries.SetBinding (Xamarin.Forms.VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)noEntriesVisibility).ProvideValue (null));
			var noEntriesMargin = new global::WelneRel.Forms.Xaml.ScaleThicknessExtension ();
			noEntriesMargin.Value = (Thickness)new Xamarin.Forms.ThicknessTypeConverter ().ConvertFromInvariantString ("0,40,0,0");
			messagesLabelNoEntries.SetValue (Xamarin.Forms.View.MarginProperty, ((IMarkupExtension<Thickness>)noEntriesMargin).ProvideValue (null));
			var localizeExtension2 = new global::WelneRel.Forms.Xaml.LocalizeExtension ();
			localizeExtension2.Id = "ChatterNoMessages";
			messagesLabelNoEntries.SetValue (Xamarin.Forms.Label.TextProperty, ((IMarkupExtension<string>)localizeExtension2).ProvideValue (null));
			var scaleExtension2 = new global::WelneRel.Forms.Xaml.ScaleExtension ();
			scaleExtension2.Value = 16d;
			messagesLabelNoEntries.SetValue (Xamarin.Forms.Label.FontSizeProperty, ((IMarkupExtension<double>)scaleExtension2).ProvideValue (null));
			messagesLabelNoEntries.TextColor = (Color)Application.Current.Resources ["Gray"];
			messagesLabelNoEntries.SetValue (Xamarin.Forms.Label.HorizontalTextAlignmentProperty, TextAlignment.Center);
			messagesLayout.Children.Add (messagesLabelNoEntries);

			var listSource = new global::WelneRel.Forms.Xaml.ElementExtension ();
			listSource.Path = "Elements";
			listSource.Id = "MELTANIALife.Player.Interfaces.CellPhone.Apps.Chatter.MessageList";
			_list.SetBinding (global::WelneRel.Forms.Xaml.ItemsView.ItemsSourceProperty, ((IMarkupExtension<BindingBase>)listSource).ProvideValue (null));
			_list.SetValue (Xamarin.Forms.VisualElement.BackgroundColorProperty, Color.Transparent);
			var listPadding = new global::WelneRel.Forms.Xaml.ScaleThicknessExtension ();
			listPadding.Value = (Thickness)new Xamarin.Forms.ThicknessTypeConverter ().ConvertFromInvariantString ("0,0,0,100");
			listContent.SetValue (Xamarin.Forms.Layout.PaddingProperty, ((IMarkupExtension<Thickness>)listPadding).ProvideValue (null));
			_list.SetValue (Xamarin.Forms.ContentView.ContentProperty, listContent);
			messagesLayout.Children.Add (_list);
			scrollView.Content = messagesLayout;
			contentView.SetValue (Xamarin.Forms.ContentView.ContentProperty, scrollView);
			this.Children.Add (contentView);
		}
	}
}
