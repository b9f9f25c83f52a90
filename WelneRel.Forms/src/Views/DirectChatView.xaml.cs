/*
 * Builds a chat panel in code out of three collapsible sections for friends, incoming invites and
 * outgoing invites, stacked vertically inside a scroll view. Each section comes from one shared
 * helper, which takes three ElementExtension descriptors (count, binding context, list items) and
 * turns them into bindings with a null service provider. Section titles are produced the same way
 * from a LocalizeExtension. Only the friends section shows a notification marker and has a Clicked
 * handler attached.
 */
using System;
using Newtonsoft.Json.Linq;
using WelneRel.Forms.Xaml;
using ItemsView = WelneRel.Forms.Xaml.ItemsView;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class DirectChatView : Grid
    {
        void OnInviteClicked (object sender, EventArgs args)
        {

        }

        void InitializeComponent ()
        {
            // Zero spacing keeps the section headers flush against one another, and the order of
            // the Add calls below sets the top-to-bottom order of the sections.
            var sections = new StackLayout {
                Spacing = 0,
                Orientation = StackOrientation.Vertical
            };

            var friends = CreateSection ("Friends", "Friends",
                new ElementExtension { Path = "Value", Id = "DalvaVan.Player.Friends.FriendList" },
                new ElementExtension { Id = "Player.Notifications.Chat.Messages" },
                new ElementExtension {
                    Path = "Elements",
                    Sort = "This.SortOrder.Value",
                    SortDirection = SortDirection.Descending,
                    Trigger = "Player.Friends.FriendMessageList.Value",
                    Id = "Player.Friends.FriendMessageList"
                },
                LoadFriendMessageTemplate);
            // Only the friends section sets ShowNotification, so incoming and outgoing keep the
            // ExpanderView default.
            friends.SetValue (ExpanderView.ShowNotificationProperty, true);
            friends.Clicked += OnInviteClicked;
            sections.Children.Add (friends);

            var incoming = CreateSection ("Incoming", "IncomingInvites",
                new ElementExtension { Path = "Value", Id = "DalvaVan.Player.Friends.PendingInvites" },
                new ElementExtension { Id = "Player.Friends.PendingInvites" },
                new ElementExtension {
                    Path = "Elements",
                    Trigger = "Player.Friends.PendingInvites.Elements",
                    Id = "Player.Friends.PendingInvites"
                },
                LoadIncomingInviteTemplate);
            sections.Children.Add (incoming);

            var outgoing = CreateSection ("Outgoing", "OutgoingInvites",
                new ElementExtension { Path = "Value", Id = "DalvaVan.Player.Friends.OutgoingInvites" },
                new ElementExtension { Id = "Player.Friends.OutgoingInvites" },
                new ElementExtension {
                    Path = "Elements",
                    Trigger = "Player.Friends.OutgoingInvites.Elements",
                    Id = "Player.Friends.OutgoingInvites"
                },
                LoadOutgoingInviteTemplate);
            sections.Children.Add (outgoing);

            // Wrapping the whole stack lets the sections scroll together when expanded lists are
            // taller than the grid.
            var scroll = new ScrollView {
                Orientation = ScrollOrientation.Vertical,
                Content = sections
            };
            Children.Add (scroll);
        }

        /// <summary>
        /// The same helper builds all three sections, so a change here reaches every section at
        /// once.
        /// </summary>
        static ExpanderView CreateSection (string automationId, string textId, ElementExtension count, ElementExtension context, ElementExtension items, Func<object> loadTemplate)
        {
            var expander = new ExpanderView { AutomationId = automationId };
            expander.SetValue (ExpanderView.TextProperty, Localize (textId));
            expander.SetBinding (ExpanderView.CountProperty, ProvideBinding (count));
            expander.SetBinding (BindableObject.BindingContextProperty, ProvideBinding (context));

            var itemsView = new ItemsView ();
            itemsView.SetBinding (ItemsView.ItemsSourceProperty, ProvideBinding (items));
            // The DataTemplate calls loadTemplate to create the view for each bound item.
            itemsView.SetValue (ItemsView.ItemTemplateProperty, new DataTemplate (loadTemplate));

            var list = new StackLayout { Spacing = 1 };
            // The resource indexer throws if "ChatBackground" is missing, and the cast throws if
            // the value is not a Color.
            list.BackgroundColor = (Color)Application.Current.Resources ["ChatBackground"];
            var margin = new ScaleThicknessExtension { Value = new Thickness (10, 0) };
            // The extension is evaluated directly with a null service provider, so it must not
            // depend on one.
            list.Margin = ((IMarkupExtension<Thickness>)margin).ProvideValue (null);

            itemsView.Content = list;
            expander.SetValue (ExpanderView.ExpanderContentProperty, itemsView);
            return expander;
        }

        static string Localize (string id)
        {
            // ToUpper makes every section title upper case.
            var localize = new LocalizeExtension { ToUpper = true, Id = id };
            return ((IMarkupExtension<string>)localize).ProvideValue (null);
        }

        static BindingBase ProvideBinding (ElementExtension element)
        {
            // Called with a null service provider, as the other extensions here are, to get a
            // BindingBase that SetBinding can use.
            return ((IMarkupExtension<BindingBase>)element).ProvideValue (null);
        }
    }
}
