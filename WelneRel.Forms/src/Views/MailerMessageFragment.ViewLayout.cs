/*
 * Builds the mail message view in code rather than from XAML. It first sets the theme title,
 * gradient colours and a back button on this grid, then adds a header row and a bordered,
 * scrollable card holding the message, an item list with a collect button, and block, reply and
 * delete buttons. Every markup extension is evaluated by hand through ProvideResource,
 * ProvideCommand or ProvideBinding, which all share CreateServiceProvider. Each call receives the
 * element followed by its ancestors, ending with this. Two label sets share rows 0 to 2, and
 * BindToUserId ties their visibility to This.UserID compared with "System" through the "equals" or
 * "notEquals" converter.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MailerMessageFragment : Grid
	{
        /// <summary>
        /// Used as the target property when resolving converter resources, so the lookup sees the
        /// converter being assigned to a binding extension rather than to a view property.
        /// </summary>
        private static readonly PropertyInfo ConverterTarget = typeof(Xaml.BindingExtension).GetRuntimeProperty("Converter");
        /// <summary>
        /// Used as the target property for commands nested inside another command, such as the back
        /// navigation wrapped by the block and delete actions.
        /// </summary>
        private static readonly PropertyInfo AsyncCommandTarget = typeof(Xaml.AsyncCommand).GetRuntimeProperty("Command");

        #region UI Methods
        /// <summary>
        /// The name scope is registered first because CreateServiceProvider reads it on every
        /// extension call made later in this method.
        /// </summary>
        private void InitializeComponent()
        {
            NameScope nameScope = new NameScope();
            NameScope.SetNameScope(this, nameScope);

            SetValue(Xaml.Theme.TitleProperty, Localize("Mailer", true));
            SetValue(Xaml.Theme.StartColorProperty, ProvideResource("MailerStartPink", Xaml.Theme.StartColorProperty, this));
            SetValue(Xaml.Theme.EndColorProperty, ProvideResource("MailerEndPink", Xaml.Theme.EndColorProperty, this));
            SetValue(Xaml.Theme.AngleProperty, 0d);
            StyleId = "MailerAppMessage";

            Xaml.Button backButton = new Xaml.Button();
            backButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(new Xaml.NavigateExtension { Operation = Xaml.NavigationOperation.Back }, Xaml.Button.CommandProperty, backButton, this));
            backButton.SetValue(VisualElement.BackgroundColorProperty, Color.Transparent);

            StackLayout backLayout = new StackLayout();
            backLayout.Orientation = StackOrientation.Horizontal;
            backLayout.Padding = ScaleThickness(new Thickness(5, 5));

            Xaml.Image backImage = new Xaml.Image();
            backImage.SetValue(Image.SourceProperty, ImageSource.FromFile("BackArrow.png"));
            backImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            backImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            backLayout.Children.Add(backImage);

            Label backLabel = new Label();
            backLabel.Text = Localize("Inbox");
            backLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Regular);
            backLabel.TextColor = Color.White;
            backLabel.FontSize = ScaleValue(20);
            backLabel.HorizontalTextAlignment = TextAlignment.Center;
            backLabel.VerticalTextAlignment = TextAlignment.Center;
            backLayout.Children.Add(backLabel);

            backButton.Children.Add(backLayout);
            SetValue(Xaml.Theme.LeftViewProperty, backButton);

            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(100) });

            Grid header = new Grid();
            header.SetValue(Grid.RowProperty, 0);
            header.Margin = ScaleThickness(new Thickness(20, 10, 20, 0));
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            Label titleLabel = new Label();
            titleLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
            titleLabel.SetValue(Grid.ColumnProperty, 0);
            titleLabel.Text = Localize("Message");
            titleLabel.FontSize = ScaleValue(14);
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.TextColor = (Color)ProvideResource("DarkGrayText", Label.TextColorProperty, titleLabel, header, this);
            header.Children.Add(titleLabel);

            Label timeLabel = new Label();
            timeLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
            timeLabel.SetValue(Grid.ColumnProperty, 1);
            timeLabel.SetBinding(Label.TextProperty, ProvideBinding(new Xaml.ElementExtension { Path = "Value", Id = "This.ReceivedTime" }, Label.TextProperty, timeLabel, header, this));
            timeLabel.FontSize = ScaleValue(9);
            timeLabel.VerticalTextAlignment = TextAlignment.Center;
            timeLabel.HorizontalTextAlignment = TextAlignment.End;
            timeLabel.TextColor = (Color)ProvideResource("DarkGrayText", Label.TextColorProperty, timeLabel, header, this);
            header.Children.Add(timeLabel);

            Children.Add(header);

            Xaml.Border border = new Xaml.Border();
            ScrollView scrollView = new ScrollView();
            Grid content = new Grid();

            border.SetValue(Grid.RowProperty, 1);
            border.SetValue(VisualElement.BackgroundColorProperty, Color.White);
            border.BorderColor = (Color)ProvideResource("SeperatorGray", Xaml.Border.BorderColorProperty, border, this);
            border.SetValue(Xaml.Border.BorderRadiusProperty, ScaleValue(10));
            border.SetValue(View.MarginProperty, ScaleThickness(new Thickness(10, 10)));

            content.RowSpacing = 0;
            content.ColumnSpacing = 0;
            content.Padding = ScaleThickness(new Thickness(12, 12, 12, 0));
            content.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(25) });
            content.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(25) });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            content.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(3) });
            content.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(54) });
            content.ColumnDefinitions.Add(new ColumnDefinition());
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(44) });
            content.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaleGridLength(44) });

            Label systemSenderLabel = new Label();
            systemSenderLabel.SetValue(Grid.ColumnSpanProperty, 3);
            BindToUserId(systemSenderLabel, "equals", content, scrollView, border, this);
            systemSenderLabel.SetBinding(Label.TextProperty, ProvideBinding(new Xaml.ElementExtension { Path = "Value", Id = "This.UserID" }, Label.TextProperty, systemSenderLabel, content, scrollView, border, this));
            systemSenderLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
            systemSenderLabel.FontSize = ScaleValue(16);
            systemSenderLabel.LineBreakMode = LineBreakMode.TailTruncation;
            systemSenderLabel.TextColor = (Color)ProvideResource("RedText", Label.TextColorProperty, systemSenderLabel, content, scrollView, border, this);
            content.Children.Add(systemSenderLabel);

            Label systemSubjectLabel = new Label();
            systemSubjectLabel.SetValue(Grid.RowProperty, 1);
            systemSubjectLabel.SetValue(Grid.ColumnSpanProperty, 3);
            BindToUserId(systemSubjectLabel, "equals", content, scrollView, border, this);
            systemSubjectLabel.SetBinding(Label.TextProperty, ProvideBinding(new Xaml.ElementExtension { Path = "Id", Tag = "Subject" }, Label.TextProperty, systemSubjectLabel, content, scrollView, border, this));
            systemSubjectLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
            systemSubjectLabel.LineBreakMode = LineBreakMode.TailTruncation;
            systemSubjectLabel.FontSize = ScaleValue(16);
            systemSubjectLabel.TextColor = (Color)ProvideResource("DarkGrayText", Label.TextColorProperty, systemSubjectLabel, content, scrollView, border, this);
            content.Children.Add(systemSubjectLabel);

            Label systemMessageLabel = new Label();
            systemMessageLabel.SetValue(Grid.RowProperty, 2);
            systemMessageLabel.SetValue(Grid.ColumnSpanProperty, 3);
            BindToUserId(systemMessageLabel, "equals", content, scrollView, border, this);
            systemMessageLabel.SetBinding(Label.TextProperty, ProvideBinding(new Xaml.ElementExtension { Path = "Id", Tag = "Message" }, Label.TextProperty, systemMessageLabel, content, scrollView, border, this));
            systemMessageLabel.Margin = ScaleThickness(new Thickness(0, 5, 0, 20));
            systemMessageLabel.FontSize = ScaleValue(16);
            systemMessageLabel.TextColor = (Color)ProvideResource("DarkGrayText", Label.TextColorProperty, systemMessageLabel, content, scrollView, border, this);
            content.Children.Add(systemMessageLabel);

            Xaml.Button senderButton = new Xaml.Button();
            senderButton.SetValue(Grid.ColumnSpanProperty, 3);
            BindToUserId(senderButton, "notEquals", content, scrollView, border, this);
            Xaml.ApiCommandExtension statsCommand = new Xaml.ApiCommandExtension();
            statsCommand.Parameter = "This.UserID.Value";
            statsCommand.Command = ProvideCommand(
                new Xaml.NavigateExtension { Mode = Xaml.NavigationMode.Fragment, Type = typeof(PlayerFragmentView), Operation = Xaml.NavigationOperation.Forward },
                AsyncCommandTarget, statsCommand, senderButton, content, scrollView, border, this);
            statsCommand.Url = "players/{0}/stats";
            senderButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(statsCommand, Xaml.Button.CommandProperty, senderButton, content, scrollView, border, this));

            Label senderLabel = new Label();
            senderLabel.SetBinding(Label.TextProperty, ProvideBinding(new Xaml.ElementExtension { Path = "Value", Localize = false, Id = "This.Name" }, Label.TextProperty, senderLabel, senderButton, content, scrollView, border, this));
            senderLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
            senderLabel.FontSize = ScaleValue(16);
            senderLabel.LineBreakMode = LineBreakMode.TailTruncation;
            senderLabel.TextColor = (Color)ProvideResource("RedText", Label.TextColorProperty, senderLabel, senderButton, content, scrollView, border, this);
            senderButton.Children.Add(senderLabel);
            content.Children.Add(senderButton);

            Label subjectLabel = new Label();
            subjectLabel.SetValue(Grid.RowProperty, 1);
            subjectLabel.SetValue(Grid.ColumnSpanProperty, 3);
            BindToUserId(subjectLabel, "notEquals", content, scrollView, border, this);
            subjectLabel.SetBinding(Label.TextProperty, ProvideBinding(new Xaml.ElementExtension { Path = "Value", Localize = false, Id = "This.Subject" }, Label.TextProperty, subjectLabel, content, scrollView, border, this));
            subjectLabel.SetValue(Xaml.Fonts.FontTypeProperty, (Xaml.FontType?)Xaml.FontType.Bold);
            subjectLabel.LineBreakMode = LineBreakMode.TailTruncation;
            subjectLabel.FontSize = ScaleValue(16);
            subjectLabel.TextColor = (Color)ProvideResource("DarkGrayText", Label.TextColorProperty, subjectLabel, content, scrollView, border, this);
            content.Children.Add(subjectLabel);

            Label messageLabel = new Label();
            messageLabel.SetValue(Grid.RowProperty, 2);
            messageLabel.SetValue(Grid.ColumnSpanProperty, 3);
            BindToUserId(messageLabel, "notEquals", content, scrollView, border, this);
            messageLabel.SetBinding(Label.TextProperty, ProvideBinding(new Xaml.ElementExtension { Path = "Value", Localize = false, Id = "This.Message" }, Label.TextProperty, messageLabel, content, scrollView, border, this));
            messageLabel.Margin = ScaleThickness(new Thickness(0, 5, 0, 20));
            messageLabel.FontSize = ScaleValue(16);
            messageLabel.TextColor = (Color)ProvideResource("DarkGrayText", Label.TextColorProperty, messageLabel, content, scrollView, border, this);
            content.Children.Add(messageLabel);

            StackLayout itemsLayout = new StackLayout();
            itemsLayout.SetValue(Grid.RowProperty, 3);
            itemsLayout.SetValue(Grid.ColumnSpanProperty, 3);
            Xaml.ElementExtension hasItems = new Xaml.ElementExtension();
            hasItems.Path = "Value";
            hasItems.Converter = (IValueConverter)ProvideResource("equals", ConverterTarget, hasItems, itemsLayout, content, scrollView, border, this);
            hasItems.ConverterParameter = "1";
            hasItems.Id = "This.HasItems";
            itemsLayout.SetBinding(VisualElement.IsVisibleProperty, ProvideBinding(hasItems, VisualElement.IsVisibleProperty, itemsLayout, content, scrollView, border, this));

            ListView itemList = new ListView();
            itemList.SeparatorVisibility = SeparatorVisibility.None;
            itemList.RowHeight = ScaleInt(25);
            itemList.BackgroundColor = Color.Transparent;
            itemList.SetBinding(ListView.ItemsSourceProperty, ProvideBinding(new Xaml.ElementExtension { Path = "Elements", Id = "This.ItemList" }, ListView.ItemsSourceProperty, itemList, itemsLayout, content, scrollView, border, this));
            itemList.ItemTemplate = new DataTemplate(LoadDataTemplate);
            itemsLayout.Children.Add(itemList);

            Xaml.Button collectButton = new Xaml.Button();
            collectButton.SetValue(VisualElement.StyleProperty, ProvideResource("collectButton", VisualElement.StyleProperty, collectButton, itemsLayout, content, scrollView, border, this));
            collectButton.SetValue(Xaml.Border.BorderRadiusProperty, ScaleValue(8));
            collectButton.SetValue(VisualElement.HeightRequestProperty, ScaleValue(38));
            collectButton.SetValue(VisualElement.WidthRequestProperty, ScaleValue(80));
            collectButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            collectButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            collectButton.SetValue(View.MarginProperty, ScaleThickness(new Thickness(5, 10, 10, 10)));
            collectButton.SetValue(Xaml.Button.TextProperty, Localize("Collect", true));
            collectButton.SetValue(Xaml.Button.FontSizeProperty, ScaleValue(14));
            collectButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(new Xaml.ActionExtension { Id = "This.Collect" }, Xaml.Button.CommandProperty, collectButton, itemsLayout, content, scrollView, border, this));
            Xaml.ElementExtension collected = new Xaml.ElementExtension();
            collected.Path = "Value";
            collected.Converter = (IValueConverter)ProvideResource("equals", ConverterTarget, collected, collectButton, itemsLayout, content, scrollView, border, this);
            collected.ConverterParameter = "0";
            collected.Id = "This.Collected";
            collectButton.SetBinding(VisualElement.IsVisibleProperty, ProvideBinding(collected, VisualElement.IsVisibleProperty, collectButton, itemsLayout, content, scrollView, border, this));
            itemsLayout.Children.Add(collectButton);
            content.Children.Add(itemsLayout);

            BoxView separator = new BoxView();
            separator.SetValue(Grid.RowProperty, 4);
            separator.SetValue(Grid.ColumnSpanProperty, 3);
            separator.HeightRequest = ScaleValue(1);
            separator.VerticalOptions = LayoutOptions.Center;
            separator.Color = (Color)ProvideResource("SeperatorGray", BoxView.ColorProperty, separator, content, scrollView, border, this);
            content.Children.Add(separator);

            Xaml.Button blockButton = new Xaml.Button();
            blockButton.SetValue(Grid.RowProperty, 5);
            Xaml.PromptExtension blockPrompt = new Xaml.PromptExtension();
            Xaml.ActionExtension blockAction = new Xaml.ActionExtension();
            blockAction.Command = ProvideCommand(
                new Xaml.NavigateExtension { Mode = Xaml.NavigationMode.Fragment, Operation = Xaml.NavigationOperation.Back },
                AsyncCommandTarget, blockAction, blockPrompt, blockButton, content, scrollView, border, this);
            blockAction.Id = "This.BlockUser";
            blockPrompt.Command = ProvideCommand(blockAction, AsyncCommandTarget, blockPrompt, blockButton, content, scrollView, border, this);
            blockPrompt.Title = "AreYouSureBlock";
            blockButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(blockPrompt, Xaml.Button.CommandProperty, blockButton, content, scrollView, border, this));
            BindToUserId(blockButton, "notEquals", content, scrollView, border, this);
            blockButton.SetValue(VisualElement.WidthRequestProperty, ScaleValue(44));
            blockButton.SetValue(VisualElement.HeightRequestProperty, ScaleValue(44));
            blockButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            blockButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Start);
            Xaml.Image blockImage = new Xaml.Image();
            blockImage.SetValue(Image.SourceProperty, ImageSource.FromFile("Block.png"));
            blockButton.Children.Add(blockImage);
            content.Children.Add(blockButton);

            Xaml.Button replyButton = new Xaml.Button();
            replyButton.SetValue(Grid.RowProperty, 5);
            replyButton.SetValue(Grid.ColumnProperty, 1);
            replyButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(
                new Xaml.NavigateExtension { Mode = Xaml.NavigationMode.Fragment, Type = typeof(MailerReplyFragment), PassBindingContext = true, Operation = Xaml.NavigationOperation.Forward },
                Xaml.Button.CommandProperty, replyButton, content, scrollView, border, this));
            BindToUserId(replyButton, "notEquals", content, scrollView, border, this);
            replyButton.SetValue(VisualElement.WidthRequestProperty, ScaleValue(44));
            replyButton.SetValue(VisualElement.HeightRequestProperty, ScaleValue(44));
            replyButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            replyButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            Xaml.Image replyImage = new Xaml.Image();
            replyImage.SetValue(Image.SourceProperty, ImageSource.FromFile("ReplyRed.png"));
            replyButton.Children.Add(replyImage);
            content.Children.Add(replyButton);

            Xaml.Button deleteButton = new Xaml.Button();
            deleteButton.SetValue(Grid.RowProperty, 5);
            deleteButton.SetValue(Grid.ColumnProperty, 2);
            Xaml.ActionExtension deleteAction = new Xaml.ActionExtension();
            deleteAction.Command = ProvideCommand(
                new Xaml.NavigateExtension { Mode = Xaml.NavigationMode.Fragment, Operation = Xaml.NavigationOperation.Back },
                AsyncCommandTarget, deleteAction, deleteButton, content, scrollView, border, this);
            deleteAction.Id = "This.Delete";
            deleteButton.SetValue(Xaml.Button.CommandProperty, ProvideCommand(deleteAction, Xaml.Button.CommandProperty, deleteButton, content, scrollView, border, this));
            deleteButton.SetValue(VisualElement.WidthRequestProperty, ScaleValue(44));
            deleteButton.SetValue(VisualElement.HeightRequestProperty, ScaleValue(44));
            deleteButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
            deleteButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
            Xaml.Image deleteImage = new Xaml.Image();
            deleteImage.SetValue(Image.SourceProperty, ImageSource.FromFile("Delete.png"));
            deleteButton.Children.Add(deleteImage);
            content.Children.Add(deleteButton);

            scrollView.Content = content;
            border.Children.Add(scrollView);
            Children.Add(border);
        }

        private void BindToUserId(BindableObject target, string converterKey, params object[] parents)
        {
            // The target comes first, followed by its parents out to this, in the same
            // innermost-first order used everywhere else.
            object[] targets = Chain(target, parents);
            Xaml.ElementExtension extension = new Xaml.ElementExtension();
            extension.Path = "Value";
            extension.Localize = false;
            // The extension itself is placed in front of the chain, so the converter is resolved
            // as a value for the extension.
            extension.Converter = (IValueConverter)ProvideResource(converterKey, ConverterTarget, Chain(extension, targets));
            extension.ConverterParameter = "System";
            extension.Id = "This.UserID";
            target.SetBinding(VisualElement.IsVisibleProperty, ProvideBinding(extension, VisualElement.IsVisibleProperty, targets));
        }

        private object ProvideResource(string key, object property, params object[] targets)
        {
            StaticResourceExtension extension = new StaticResourceExtension();
            extension.Key = key;
            return ((IMarkupExtension)extension).ProvideValue(CreateServiceProvider(property, targets));
        }

        private ICommand ProvideCommand(IMarkupExtension<ICommand> extension, object property, params object[] targets)
        {
            return extension.ProvideValue(CreateServiceProvider(property, targets));
        }

        private BindingBase ProvideBinding(IMarkupExtension<BindingBase> extension, object property, params object[] targets)
        {
            return extension.ProvideValue(CreateServiceProvider(property, targets));
        }

        private IServiceProvider CreateServiceProvider(object property, object[] targets)
        {
            XamlServiceProvider provider = new XamlServiceProvider();
            // The chain of targets becomes the value-target context that the resource and binding
            // extensions work with.
            provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(targets, property));

            NameScopeProvider nameScopeProvider = new NameScopeProvider();
            nameScopeProvider.NameScope = NameScope.GetNameScope(this);
            // The provider is registered under its INameScopeProvider interface type, found by
            // name.
            provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), nameScopeProvider);

            XmlNamespaceResolver namespaces = new XmlNamespaceResolver();
            namespaces.Add("", "http://xamarin.com/schemas/2014/forms");
            namespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
            namespaces.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
            namespaces.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
            // These prefixes let type names such as views: and welnerel: resolve against this
            // assembly.
            provider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaces, typeof(MailerMessageFragment).GetTypeInfo().Assembly));
            return provider;
        }

        /// <summary>
        /// Example: Chain(a, [b, c]) gives [a, b, c], and an empty rest gives [first].
        /// </summary>
        private static object[] Chain(object first, object[] rest)
        {
            object[] chain = new object[rest.Length + 1];
            chain[0] = first;
            Array.Copy(rest, 0, chain, 1, rest.Length);
            return chain;
        }

        private static string Localize(string id, bool toUpper = false)
        {
            Xaml.LocalizeExtension extension = new Xaml.LocalizeExtension();
            if (toUpper)
            {
                extension.ToUpper = true;
            }
            extension.Id = id;
            // No service provider is passed, so these helpers work without any element context.
            return ((IMarkupExtension<string>)extension).ProvideValue(null);
        }

        private static double ScaleValue(double value)
        {
            Xaml.ScaleExtension extension = new Xaml.ScaleExtension();
            extension.Value = value;
            return ((IMarkupExtension<double>)extension).ProvideValue(null);
        }

        private static int ScaleInt(int value)
        {
            Xaml.ScaleIntExtension extension = new Xaml.ScaleIntExtension();
            extension.Value = value;
            return ((IMarkupExtension<int>)extension).ProvideValue(null);
        }

        private static Thickness ScaleThickness(Thickness value)
        {
            Xaml.ScaleThicknessExtension extension = new Xaml.ScaleThicknessExtension();
            extension.Value = value;
            return ((IMarkupExtension<Thickness>)extension).ProvideValue(null);
        }

        private static GridLength ScaleGridLength(double value)
        {
            Xaml.ScaleGridLengthExtension extension = new Xaml.ScaleGridLengthExtension();
            // The value is wrapped as an absolute GridLength before scaling, so
            // ScaleGridLength(44) scales a 44-unit fixed length.
            extension.Value = new GridLength(value);
            return ((IMarkupExtension<GridLength>)extension).ProvideValue(null);
        }
        #endregion
    }
}
