/*
 * Builds in code the list cell for one mail message: a rounded white Border holding a five-row
 * Grid with sender, subject, body, a separator and a footer with the time and action buttons.
 * LoadDataTemplate creates each element itself and routes every dynamic value through Bind,
 * ProvideCommand or GetResource. All three end in CreateServiceProvider, so each markup extension
 * gets the same NameScope and a parent chain that lists the target first, then its containers out
 * to the cell. Two label sets share the top three rows and are switched by "equals" or "notEquals"
 * against "System" on This.UserID.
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
    /// <summary>
    /// Contains the XAML layout logic for the mail message in a list view.
    /// </summary>
    public partial class MailerFragment : Grid
    {
        /// <summary>
        /// Builds the list cell that shows a single mail message.
        /// </summary>
        private sealed partial class MessageCellTemplate
        {
            /// <summary>
            /// Reflected Converter property, passed as the target property when a converter
            /// resource is resolved for an extension's Converter rather than for a bindable
            /// property.
            /// </summary>
            private static readonly PropertyInfo ConverterProperty =
                typeof(Xaml.BindingExtension).GetRuntimeProperty("Converter");

            /// <summary>
            /// Reflected Command property of Xaml.AsyncCommand, passed as the target property when
            /// a NavigateExtension's command is provided for assignment to another extension's
            /// Command, as for the stats and reply commands.
            /// </summary>
            private static readonly PropertyInfo AsyncCommandProperty =
                typeof(Xaml.AsyncCommand).GetRuntimeProperty("Command");

            /// <summary>
            /// Returns a new ViewCell on each call, so each row gets its own element tree and name
            /// scope. Elements are created outermost first, so each later lookup can pass its
            /// already-built containers in the parent chain. Containers are filled at the end,
            /// working outward.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var cell = new ViewCell();
                var nameScope = new NameScope();
                // The scope is attached to the cell, and the same instance is handed to every
                // lookup below, so all bindings, commands and resources in one cell resolve
                // against one scope.
                NameScope.SetNameScope(cell, nameScope);

                var border = new Xaml.Border();
                // The bottom margin of 15, before scaling, spaces consecutive cells; the sides and
                // top are zero.
                border.Margin = ScaleThickness(new Thickness(0, 0, 0, 15));
                border.BackgroundColor = Color.White;
                // Resource lookups receive the property being set and the parent chain nearest
                // first, here the border and then the cell. The cast to Color throws if the
                // resource is missing or is not a Color.
                border.BorderColor = (Color)GetResource(nameScope, "SeperatorGray", Xaml.Border.BorderColorProperty, border, cell);
                border.SetValue(Xaml.Border.BorderRadiusProperty, Scale(7));
                border.SetValue(Xaml.Border.BorderWidthProperty, Scale(2));

                var grid = new Grid();
                grid.RowSpacing = 0;
                grid.Margin = ScaleThickness(new Thickness(12, 12, 12, 0));
                // Rows hold the sender (auto), subject (auto), body (star, taking the leftover
                // height), a one-unit separator and a 54-unit footer, the last two scaled.
                // Children without Grid.SetRow land in row 0.
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(1)) });
                grid.RowDefinitions.Add(new RowDefinition { Height = ScaleGridLength(new GridLength(54)) });

                // Unread marker
                var unreadDot = new Xaml.Border();
                unreadDot.BackgroundColor = (Color)GetResource(nameScope, "RedDotColor", VisualElement.BackgroundColorProperty, unreadDot, grid, border, cell);
                unreadDot.VerticalOptions = LayoutOptions.Start;
                unreadDot.HorizontalOptions = LayoutOptions.End;
                unreadDot.WidthRequest = Scale(18);
                unreadDot.HeightRequest = Scale(18);
                // A radius of 9 is half of the 18 by 18 size, so the unscaled marker is a circle.
                unreadDot.SetValue(Xaml.Border.BorderRadiusProperty, Scale(9));
                unreadDot.SetValue(Xaml.Border.BorderWidthProperty, 0d);
                // The marker is shown through the "equals" converter with parameter "1" on
                // This.Unread. It shares row 0 with the sender and sits at its top right.
                Bind(nameScope, unreadDot, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", ConverterParameter = "1", Id = "This.Unread" },
                    "equals", grid, border, cell);
                grid.Children.Add(unreadDot);

                // System message: sender, subject and text
                var systemSenderLabel = new Label();
                // The system and player labels occupy the same rows. This set uses "equals"
                // against "System" on This.UserID, while the player set uses "notEquals" with the
                // same source and parameter, so one value switches between the two sets.
                Bind(nameScope, systemSenderLabel, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, ConverterParameter = "System", Id = "This.UserID" },
                    "equals", grid, border, cell);
                Bind(nameScope, systemSenderLabel, Label.TextProperty,
                    new Xaml.ElementExtension { Path = "Value", Id = "This.UserID" },
                    null, grid, border, cell);
                systemSenderLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Bold);
                systemSenderLabel.FontSize = Scale(16);
                systemSenderLabel.LineBreakMode = LineBreakMode.TailTruncation;
                systemSenderLabel.TextColor = (Color)GetResource(nameScope, "RedText", Label.TextColorProperty, systemSenderLabel, grid, border, cell);
                grid.Children.Add(systemSenderLabel);

                var systemSubjectLabel = new Label();
                Grid.SetRow(systemSubjectLabel, 1);
                Bind(nameScope, systemSubjectLabel, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, ConverterParameter = "System", Id = "This.UserID" },
                    "equals", grid, border, cell);
                // Unlike the player subject, which binds This.Subject, the system subject is bound
                // through Path "Id" with Tag "Subject"; the same form with Tag "Message" fills the
                // system body.
                Bind(nameScope, systemSubjectLabel, Label.TextProperty,
                    new Xaml.ElementExtension { Path = "Id", Tag = "Subject" },
                    null, grid, border, cell);
                systemSubjectLabel.Margin = ScaleThickness(new Thickness(0, 5, 0, 0));
                systemSubjectLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Bold);
                systemSubjectLabel.LineBreakMode = LineBreakMode.TailTruncation;
                systemSubjectLabel.FontSize = Scale(16);
                systemSubjectLabel.TextColor = (Color)GetResource(nameScope, "DarkGrayText", Label.TextColorProperty, systemSubjectLabel, grid, border, cell);
                grid.Children.Add(systemSubjectLabel);

                var systemMessageLabel = new Label();
                Grid.SetRow(systemMessageLabel, 2);
                Bind(nameScope, systemMessageLabel, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, ConverterParameter = "System", Id = "This.UserID" },
                    "equals", grid, border, cell);
                Bind(nameScope, systemMessageLabel, Label.TextProperty,
                    new Xaml.ElementExtension { Path = "Id", Tag = "Message" },
                    null, grid, border, cell);
                systemMessageLabel.Margin = ScaleThickness(new Thickness(0, 5, 0, 20));
                systemMessageLabel.FontSize = Scale(16);
                systemMessageLabel.TextColor = (Color)GetResource(nameScope, "DarkGrayText", Label.TextColorProperty, systemMessageLabel, grid, border, cell);
                grid.Children.Add(systemMessageLabel);

                // Player message: sender opens the player's stats
                var senderButton = new Xaml.Button();
                Bind(nameScope, senderButton, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, ConverterParameter = "System", Id = "This.UserID" },
                    "notEquals", grid, border, cell);
                // The stats command is built in steps. Its inner Command is provided from a
                // NavigateExtension to PlayerFragmentView, then Url is set, and only after both is
                // the ApiCommandExtension itself provided to the button, so its ProvideValue sees
                // Command, Parameter and Url together.
                var statsCommand = new Xaml.ApiCommandExtension { Parameter = "This.UserID.Value" };
                statsCommand.Command = ProvideCommand(nameScope,
                    new Xaml.NavigateExtension
                    {
                        Mode = Xaml.NavigationMode.Fragment,
                        Type = typeof(PlayerFragmentView),
                        Operation = Xaml.NavigationOperation.Forward
                    },
                    AsyncCommandProperty, statsCommand, senderButton, grid, border, cell);
                statsCommand.Url = "players/{0}/stats";
                senderButton.SetValue(Xaml.Button.CommandProperty,
                    ProvideCommand(nameScope, statsCommand, Xaml.Button.CommandProperty, senderButton, grid, border, cell));

                var senderNameLabel = new Label();
                // The chain starts with senderButton because this label is nested inside the
                // button rather than placed directly in the grid; the button itself sits in row 0
                // with the system sender label.
                Bind(nameScope, senderNameLabel, Label.TextProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, Id = "This.Name" },
                    null, senderButton, grid, border, cell);
                senderNameLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Bold);
                senderNameLabel.FontSize = Scale(16);
                senderNameLabel.LineBreakMode = LineBreakMode.TailTruncation;
                senderNameLabel.TextColor = (Color)GetResource(nameScope, "RedText", Label.TextColorProperty, senderNameLabel, senderButton, grid, border, cell);
                senderButton.Children.Add(senderNameLabel);
                grid.Children.Add(senderButton);

                var subjectLabel = new Label();
                Grid.SetRow(subjectLabel, 1);
                Bind(nameScope, subjectLabel, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, ConverterParameter = "System", Id = "This.UserID" },
                    "notEquals", grid, border, cell);
                Bind(nameScope, subjectLabel, Label.TextProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, Id = "This.Subject" },
                    null, grid, border, cell);
                subjectLabel.Margin = ScaleThickness(new Thickness(0, 5, 0, 0));
                subjectLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Bold);
                subjectLabel.LineBreakMode = LineBreakMode.TailTruncation;
                subjectLabel.FontSize = Scale(16);
                subjectLabel.TextColor = (Color)GetResource(nameScope, "DarkGrayText", Label.TextColorProperty, subjectLabel, grid, border, cell);
                grid.Children.Add(subjectLabel);

                var messageLabel = new Label();
                Grid.SetRow(messageLabel, 2);
                Bind(nameScope, messageLabel, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, ConverterParameter = "System", Id = "This.UserID" },
                    "notEquals", grid, border, cell);
                Bind(nameScope, messageLabel, Label.TextProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, Id = "This.Message" },
                    null, grid, border, cell);
                messageLabel.Margin = ScaleThickness(new Thickness(0, 5, 0, 20));
                messageLabel.FontSize = Scale(16);
                messageLabel.TextColor = (Color)GetResource(nameScope, "DarkGrayText", Label.TextColorProperty, messageLabel, grid, border, cell);
                grid.Children.Add(messageLabel);

                // Drawn in row 3, whose height is the same scaled single unit as this
                // HeightRequest.
                var separator = new BoxView();
                Grid.SetRow(separator, 3);
                separator.HeightRequest = Scale(1);
                separator.VerticalOptions = LayoutOptions.Center;
                separator.Margin = ScaleThickness(new Thickness(0, 0, 0, 0));
                separator.Color = (Color)GetResource(nameScope, "SeperatorGray", BoxView.ColorProperty, separator, grid, border, cell);
                grid.Children.Add(separator);

                // Footer with received time and actions
                var footer = new Grid();
                Grid.SetRow(footer, 4);
                footer.ColumnSpacing = 0;
                footer.RowSpacing = 0;
                footer.VerticalOptions = LayoutOptions.Center;
                // Star weights of 3 and 1 split the footer width: with 400 units available, the
                // time label gets 300 and the action stack 100.
                footer.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                footer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var timeLabel = new Label();
                Bind(nameScope, timeLabel, Label.TextProperty,
                    new Xaml.ElementExtension { Path = "Value", Id = "This.ReceivedTime" },
                    null, footer, grid, border, cell);
                timeLabel.SetValue(Xaml.Fonts.FontTypeProperty, Xaml.FontType.Bold);
                timeLabel.FontSize = Scale(12);
                timeLabel.TextColor = (Color)GetResource(nameScope, "Gray", Label.TextColorProperty, timeLabel, footer, grid, border, cell);
                timeLabel.VerticalTextAlignment = TextAlignment.Center;
                footer.Children.Add(timeLabel);

                var actions = new StackLayout();
                Grid.SetColumn(actions, 1);
                actions.Orientation = StackOrientation.Horizontal;
                actions.HorizontalOptions = LayoutOptions.End;
                actions.Spacing = Scale(15);
                actions.Padding = ScaleThickness(new Thickness(0, 0, 10, 0));

                var replyButton = new Xaml.Button();
                Bind(nameScope, replyButton, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", Localize = false, ConverterParameter = "System", Id = "This.UserID" },
                    "notEquals", actions, footer, grid, border, cell);
                // Same build order as the stats command: the inner navigation command to
                // MailerReplyFragment, which passes the cell's binding context, is assigned first,
                // then Id, then the action is provided to the button.
                var replyAction = new Xaml.ActionExtension();
                replyAction.Command = ProvideCommand(nameScope,
                    new Xaml.NavigateExtension
                    {
                        Mode = Xaml.NavigationMode.Fragment,
                        Type = typeof(MailerReplyFragment),
                        PassBindingContext = true,
                        Operation = Xaml.NavigationOperation.Forward
                    },
                    AsyncCommandProperty, replyAction, replyButton, actions, footer, grid, border, cell);
                replyAction.Id = "This.Read";
                replyButton.SetValue(Xaml.Button.CommandProperty,
                    ProvideCommand(nameScope, replyAction, Xaml.Button.CommandProperty, replyButton, actions, footer, grid, border, cell));
                replyButton.BackgroundColor = Color.Transparent;
                replyButton.HorizontalOptions = LayoutOptions.Center;
                replyButton.VerticalOptions = LayoutOptions.Center;
                var replyIcon = new Xaml.Image();
                replyIcon.SetValue(Image.SourceProperty, ImageSource.FromFile("ReplyRed.png"));
                replyButton.Children.Add(replyIcon);
                actions.Children.Add(replyButton);

                var giftButton = new Xaml.Button();
                // The gift button is shown through "equals" with parameter "1" on This.HasItems.
                giftButton.SetValue(Xaml.Button.ElementIdProperty, "Mailer-Gift");
                Bind(nameScope, giftButton, VisualElement.IsVisibleProperty,
                    new Xaml.ElementExtension { Path = "Value", ConverterParameter = "1", Id = "This.HasItems" },
                    "equals", actions, footer, grid, border, cell);
                // The gift command is provided directly from the NavigateExtension, with the
                // button's CommandProperty as the target, without an outer action.
                giftButton.SetValue(Xaml.Button.CommandProperty,
                    ProvideCommand(nameScope,
                        new Xaml.NavigateExtension
                        {
                            Mode = Xaml.NavigationMode.Fragment,
                            PassBindingContext = true,
                            Type = typeof(MailerMessageFragment),
                            Operation = Xaml.NavigationOperation.Forward
                        },
                        Xaml.Button.CommandProperty, giftButton, actions, footer, grid, border, cell));
                giftButton.BackgroundColor = Color.Transparent;
                giftButton.HorizontalOptions = LayoutOptions.Center;
                giftButton.VerticalOptions = LayoutOptions.Center;
                var giftIcon = new Xaml.TintedImage();
                giftIcon.SetValue(Image.SourceProperty, ImageSource.FromFile("CrewGift.png"));
                giftIcon.TintColor = (Color)GetResource(nameScope, "Gray", Xaml.TintedImage.TintColorProperty, giftIcon, giftButton, actions, footer, grid, border, cell);
                giftIcon.HeightRequest = Scale(30);
                giftIcon.WidthRequest = Scale(30);
                giftButton.Children.Add(giftIcon);
                actions.Children.Add(giftButton);

                var deleteButton = new Xaml.Button();
                deleteButton.SetValue(Xaml.Button.ElementIdProperty, "Mailer-Delete");
                // Delete is the only action with no visibility binding, so it appears for system
                // and player messages alike.
                deleteButton.SetValue(Xaml.Button.CommandProperty,
                    ProvideCommand(nameScope, new Xaml.ActionExtension { Id = "This.Delete" },
                        Xaml.Button.CommandProperty, deleteButton, actions, footer, grid, border, cell));
                deleteButton.BackgroundColor = Color.Transparent;
                deleteButton.HorizontalOptions = LayoutOptions.Center;
                deleteButton.VerticalOptions = LayoutOptions.Center;
                var deleteIcon = new Xaml.Image();
                deleteIcon.SetValue(Image.SourceProperty, ImageSource.FromFile("Delete.png"));
                deleteButton.Children.Add(deleteIcon);
                actions.Children.Add(deleteButton);

                // Containers are filled inside out: the actions go into the footer, the footer
                // into the grid, the grid into the border, and the border into the cell.
                footer.Children.Add(actions);
                grid.Children.Add(footer);
                border.Children.Add(grid);
                cell.View = border;
                return cell;
            }

            /// <summary>
            /// The target is prepended to the ancestors. When converterKey is non-null, the
            /// converter is looked up as a static resource with the extension placed ahead of that
            /// chain, because the resource is set on the extension and not on the element. A null
            /// key leaves Converter untouched. Example: binding a label with "equals" and ancestors
            /// grid, border, cell resolves the converter with [extension, label, grid, border,
            /// cell] and builds the binding with [label, grid, border, cell].
            /// </summary>
            private void Bind(NameScope nameScope, BindableObject target, BindableProperty property,
                Xaml.ElementExtension extension, string converterKey, params object[] ancestors)
            {
                object[] parents = Prepend(target, ancestors);
                if (converterKey != null)
                {
                    extension.Converter = (IValueConverter)GetResource(nameScope, converterKey, ConverterProperty, Prepend(extension, parents));
                }

                BindingBase binding = ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(nameScope, property, parents));
                target.SetBinding(property, binding);
            }

            /// <summary>
            /// Lets one command extension be provided either to a button's CommandProperty or, with
            /// AsyncCommandProperty as the target, to another extension's Command. Parents are
            /// passed on as given, so callers list the element that will hold the command first.
            /// </summary>
            private ICommand ProvideCommand(NameScope nameScope, IMarkupExtension<ICommand> extension,
                object targetProperty, params object[] parents)
            {
                return extension.ProvideValue(CreateServiceProvider(nameScope, targetProperty, parents));
            }

            /// <summary>
            /// Wraps the key in a fresh StaticResourceExtension on each call and returns the result
            /// as object; callers cast it, so the resource must have the expected type.
            /// </summary>
            private object GetResource(NameScope nameScope, string key, object targetProperty, params object[] parents)
            {
                var resource = new StaticResourceExtension { Key = key };
                return ((IMarkupExtension)resource).ProvideValue(CreateServiceProvider(nameScope, targetProperty, parents));
            }

            /// <summary>
            /// The chain is the passed parents followed by every entry of parentValues, in order.
            /// For example, four parents and three parentValues give a seven-entry array with the
            /// target at index 0. The provider answers IProvideValueTarget with that chain and the
            /// target property.
            /// </summary>
            private XamlServiceProvider CreateServiceProvider(NameScope nameScope, object targetProperty, object[] parents)
            {
                var chain = new object[parents.Length + parentValues.Length];
                Array.Copy(parents, chain, parents.Length);
                Array.Copy(parentValues, 0, chain, parents.Length, parentValues.Length);

                var serviceProvider = new XamlServiceProvider();
                serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(chain, targetProperty));
                // The interface type is found by name on NameScopeProvider and used as the
                // registration key, so extensions asking for INameScopeProvider get this cell's
                // scope.
                serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
                return serviceProvider;
            }

            /// <summary>
            /// Returns a new array one longer than rest, with first at index 0; rest is left
            /// unchanged. Prepend(a, [b, c]) gives [a, b, c], and an empty rest gives [a].
            /// </summary>
            private static object[] Prepend(object first, object[] rest)
            {
                var result = new object[rest.Length + 1];
                result[0] = first;
                Array.Copy(rest, 0, result, 1, rest.Length);
                return result;
            }

            /// <summary>
            /// Each scale helper passes null as the service provider, so the scaling extensions get
            /// no target or parent chain.
            /// </summary>
            private static double Scale(double value)
            {
                return ((IMarkupExtension<double>)new Xaml.ScaleExtension { Value = value }).ProvideValue(null);
            }

            private static Thickness ScaleThickness(Thickness value)
            {
                return ((IMarkupExtension<Thickness>)new Xaml.ScaleThicknessExtension { Value = value }).ProvideValue(null);
            }

            private static GridLength ScaleGridLength(GridLength value)
            {
                return ((IMarkupExtension<GridLength>)new Xaml.ScaleGridLengthExtension { Value = value }).ProvideValue(null);
            }
        }
    }
}
