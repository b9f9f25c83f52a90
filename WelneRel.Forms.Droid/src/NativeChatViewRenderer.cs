/*
 * Renders a chat view as a native Android ListView whose rows are the chat message view models in
 * the element's items source. The renderer subscribes to the current items source's change events
 * and keeps that collection in a field, so it can unsubscribe when the element or the source
 * changes. It asks the adapter to refresh on the UI thread. The nested adapter reads items
 * straight from the renderer's element and sorts each into one of three row layouts (own, others',
 * system). It recycles rows through holder objects stored in the view tag and loads the triangle
 * and avatar images asynchronously.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Droid;
using WelneRel.Forms.Droid.Controls;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ListView = Android.Widget.ListView;
using ImageButton = Android.Widget.ImageButton;
using View = Android.Views.View;
using Color = Android.Graphics.Color;

namespace WelneRel.Forms.Droid
{
    public class NativeChatViewRenderer : ViewRenderer<NativeChatView, ListView>
    {
        /// <summary>
        /// Upper bound on list size; once it is passed, appended messages no longer trigger a
        /// refresh. int.MaxValue means no bound.
        /// </summary>
        private readonly int _maxMessages;
        /// <summary>
        /// The collection currently subscribed to, kept so its handler can be removed when the
        /// items source changes.
        /// </summary>
        private SafeObservableCollection<ElementViewModel> _lastItems;
        private NativeChatViewAdapter _adapter;
        private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

        public NativeChatViewRenderer()
        {
            AutoPackage = false;

            //Without virtualization listening server for infinite messages is a bug (it consumes memory...)
            var maxMessagesElement = _gameViewModel.Resolver.Lookup<ElementViewModel>("Game.AdjustableValues.MaxMessages");
            // A missing element leaves the field at zero, and a zero or negative value is treated
            // as no cap, so both cases end at int.MaxValue.
            if (maxMessagesElement != null)
                _maxMessages = maxMessagesElement.Value.ToInt();
            if (_maxMessages <= 0)
                _maxMessages = int.MaxValue;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<NativeChatView> e)
        {
            base.OnElementChanged(e);

            // The native list and its adapter are created only once per renderer; later element
            // changes reuse them.
            if (Control == null)
            {
                var listView = new ListView(Context);
                listView.Divider = null;
                _adapter = new NativeChatViewAdapter(Context, this);
                listView.Adapter = _adapter;
                // AlwaysScroll with StackFromBottom keeps the newest messages anchored at the
                // bottom and scrolls to them whenever the data changes.
                listView.TranscriptMode = TranscriptMode.AlwaysScroll;
                listView.StackFromBottom = true;
                SetNativeControl(listView);
            }

            Control.VerticalScrollBarEnabled = Control.HorizontalScrollBarEnabled = false;

            // Unhooking the old source stops its changes from refreshing a list that now shows
            // another element.
            if (e.OldElement != null)
            {
                var coll = e.OldElement.ItemsSource;
                if (coll != null)
                    coll.CollectionChanged -= OnItemsChanged;
                _lastItems = null;
            }

            if (e.NewElement != null)
            {
                var coll = e.NewElement.ItemsSource;
                if (coll != null)
                    coll.CollectionChanged += OnItemsChanged;
                _lastItems = coll;

                // Adapter refreshes must run on the UI thread; if the forms context is not an
                // Activity, no refresh is posted.
                if (Xamarin.Forms.Forms.Context is Android.App.Activity activity)
                {
                    activity.RunOnUiThread(() =>
                    {
                        _adapter.NotifyDataSetInvalidated(); //Adapter subsribed to collection changed, but after rotation is somehow lost
                    });
                }
            }
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Control == null)
                return;

            // The sender is the collection subscribed in OnElementChanged or
            // OnElementPropertyChanged, which is a SafeObservableCollection.
            var items = (SafeObservableCollection<ElementViewModel>)sender;
            // Only appends with a known index are subject to the cap. With a cap of 100, adding
            // the 101st item skips the refresh, while removals, resets and adds at or below the
            // cap always refresh. The items stay in the collection; only the list update is
            // skipped.
            if (e.Action == NotifyCollectionChangedAction.Add && e.NewStartingIndex != -1)
            {
                if (items.Count > _maxMessages)
                    return;
            }

            if (Xamarin.Forms.Forms.Context is Android.App.Activity activity)
            {
                activity.RunOnUiThread(() =>
                {
                    _adapter.NotifyDataSetChanged();
                });
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (Control == null || Element == null)
                return;

            // Switching the items source moves the subscription from the previous collection to
            // the new one and redraws the whole list.
            if (e.PropertyName == NativeChatView.ItemsSourceProperty.PropertyName)
            {
                if (_lastItems != null)
                {
                    _lastItems.CollectionChanged -= OnItemsChanged;
                    _lastItems = null;
                }

                var coll = Element.ItemsSource;
                if (coll != null)
                    coll.CollectionChanged += OnItemsChanged;
                _lastItems = coll;

                if (Xamarin.Forms.Forms.Context is Android.App.Activity activity)
                {
                    activity.RunOnUiThread(() =>
                    {
                        _adapter.NotifyDataSetChanged();
                    });
                }
            }
        }

        /// <summary>
        /// Reads data from the renderer's element on every call instead of keeping its own copy, so
        /// the count and the items follow the current items source.
        /// </summary>
        private class NativeChatViewAdapter : BaseAdapter<ElementViewModel>
        {
            /// <summary>
            /// Shared by all adapter instances and loaded once, by the first row that needs it.
            /// </summary>
            private static Bitmap TriangleBitmap;
            /// <summary>
            /// One command instance shared by all rows. It is set up with a player stats URL
            /// template, the parameter path This.UserId.Value and a modal presentation of
            /// FamePopup, and it runs with the tapped row's element.
            /// </summary>
            private static readonly IAsyncCommand Command = new ApiCommandExtension
            {
                Url = "players/{0}/stats",
                Parameter = "This.UserId.Value",
                Command = new NavigateExtension
                {
                    Operation = NavigationOperation.Present,
                    Mode = NavigationMode.Modal,
                    Type = typeof(WelneRel.Forms.Views.FamePopup)
                }
            };
            private readonly LayoutInflater _inflater;
            private readonly NativeChatViewRenderer _renderer;
            /// <summary>
            /// The three row types. Their values must stay within 0 to ViewTypeCount - 1, because
            /// the list view uses them to pick a recycling pool.
            /// </summary>
            private const int MyMessage = 0;
            private const int TheirMessage = 1;
            private const int SystemMessage = 2;
            private Context _context;
            private const string SystemId = "System";
            private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

            public NativeChatViewAdapter(Context context, NativeChatViewRenderer renderer)
            {
                _context = context;
                _renderer = renderer;
                _inflater = context.GetSystemService("layout_inflater") as LayoutInflater;
            }


            /// <summary>
            /// Must equal the number of distinct row types that GetItemViewType returns.
            /// </summary>
            public override int ViewTypeCount => 3;

            public override int GetItemViewType(int position)
            {
                var element = _renderer.Element?.ItemsSource[position];
                var userId = element?.LookupChildAsString("UserId");
                // A TournamentChat value of 0 classifies by sender: the signed-in username gives
                // MyMessage, "System" gives SystemMessage and anyone else TheirMessage. A value of
                // 1 always gives MyMessage, and any other value gives TheirMessage.
                int messageType = element.LookupChildAsInt("TournamentChat");
                if (messageType == 0)
                {
                    if (userId == _gameViewModel.Settings.Username)
                        return MyMessage;
                    if (userId == SystemId)
                        return SystemMessage;
                    return TheirMessage;
                }
                else if (messageType == 1)
                    return MyMessage;
                else
                    return TheirMessage;
            }

            public override int Count
            {
                get
                {
                    // Count is 0 while the renderer has no element or no items source, so the list
                    // shows no rows.
                    if (_renderer.Element != null)
                        return _renderer.Element.ItemsSource?.Count ?? 0;
                    return 0;
                }
            }

            public override ElementViewModel this[int position]
            {
                get
                {
                    return _renderer.Element?.ItemsSource?[position];
                }
            }

            /// <summary>
            /// Positions double as ids, so an item's id changes when items before it are inserted
            /// or removed.
            /// </summary>
            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // convertView is a recycled row that may have been built for a different row type,
                // so its tag is checked before reuse.
                var view = convertView;
                var element = _renderer.Element?.ItemsSource[position];
                // A null item gets a bare placeholder view so the list still has a row for that
                // position.
                if (element == null)
                {
                    if (view == null)
                        view = new View(_context);
                    return view;
                }

                var messageType = GetItemViewType(position);

                switch (messageType)
                {
                    case MyMessage:
                        {
                            MyMessageHolder messageHolder = null;
                            // A tag of another holder type yields null here and forces a fresh
                            // inflation of the MyMessage layout.
                            if (view != null)
                                messageHolder = view.Tag as MyMessageHolder;

                            if (messageHolder == null)
                            {
                                view = _inflater.Inflate(Resource.Layout.MyMessage, parent, false);
                                messageHolder = new MyMessageHolder();
                                messageHolder.Element = element;
                                messageHolder.MyLevelTextView = view.FindViewById<TextView>(Resource.Id.my_level_text_view);
                                messageHolder.MyMessageTextView = view.FindViewById<TextView>(Resource.Id.my_message_chat_text_view);
                                messageHolder.SentTimeTextView = view.FindViewById<TextView>(Resource.Id.sent_time);
                                messageHolder.TriangleImageView = view.FindViewById<ImageView>(Resource.Id.triangle_image);
                                messageHolder.PlayerBadgeButton = view.FindViewById<ImageButton>(Resource.Id.my_player_badge_button);
                                // The handler is attached once per inflated row and reads
                                // messageHolder.Element when clicked. Because Element is updated
                                // on each bind, a tap acts on the row's current message.
                                messageHolder.PlayerBadgeButton.Click += async (sender, e) => await Command.ExecuteAsync(messageHolder.Element);
                                view.Tag = messageHolder;
                            }
                            
                            // Cleared first so that a recycled row does not keep the previous
                            // message when the name or the message is empty.
                            messageHolder.MyMessageTextView.Text = string.Empty;
                            messageHolder.Element = element;
                            UpdateTriangleImage(messageHolder.TriangleImageView);

                            UpdateBadgeImage(messageHolder.PlayerBadgeButton, messageHolder.Element);

                            var name = messageHolder.Element.LookupChildAsString("Name");
                            var message = messageHolder.Element.LookupChildAsString("Message");
                            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(message))
                            {
                                // The name and colon get one colour, then the space and message
                                // another. For name "Ann" and message "hi", the first span covers
                                // 0..4 and the second 4..7.
                                var spannable = new SpannableStringBuilder();
                                spannable.Append(name);
                                spannable.Append(":");
                                spannable.SetSpan(new ForegroundColorSpan(Color.ParseColor("#2527e2")), 0, spannable.Length(), SpanTypes.ExclusiveExclusive);
                                var lastLength = spannable.Length();
                                spannable.Append(" ");
                                spannable.Append(message);
                                spannable.SetSpan(new ForegroundColorSpan(Color.ParseColor("#6f6f6f")), lastLength, spannable.Length(), SpanTypes.ExclusiveExclusive);
                                messageHolder.MyMessageTextView.TextFormatted = spannable;
                            }

                            // Level and sent time are always overwritten, with empty text when
                            // missing, so recycled rows carry nothing over.
                            var level = messageHolder.Element.LookupChildAsString("Level");
                            if (!string.IsNullOrEmpty(level))
                            {
                                messageHolder.MyLevelTextView.Text = level;
                            }
                            else
                            {
                                messageHolder.MyLevelTextView.Text = string.Empty;
                            }

                            var sentTime = messageHolder.Element.LookupChildAsDateTime("SentTime");
                            if (sentTime != null)
                            {
                                messageHolder.SentTimeTextView.Text = GetSentTime(sentTime.Value);
                            }
                            else
                            {
                                messageHolder.SentTimeTextView.Text = string.Empty;
                            }

                            break;
                        }

                    case SystemMessage:
                        {
                            SystemMessageHolder messageHolder = null;
                            if (view != null)
                                messageHolder = view.Tag as SystemMessageHolder;

                            // System rows are inflated only when the recycled view is absent or
                            // holds another type's holder.
                            if (messageHolder == null)
                            {
                                view = _inflater.Inflate(Resource.Layout.SystemMessage, parent, false);
                                messageHolder = new SystemMessageHolder();
                                messageHolder.MessageTextView = view.FindViewById<TextView>(Resource.Id.system_message_chat_text_view);
                                view.Tag = messageHolder;
                            }
                            messageHolder.MessageTextView.Text = string.Empty;

                            var message = element.LookupChildAsString("Message");
                            if (!string.IsNullOrEmpty(message))
                            {
                                // System text is localized with the row's element passed along,
                                // while user messages are shown as sent.
                                messageHolder.MessageTextView.Text = message.Localize(null, element);
                            } else
                            {
                                messageHolder.MessageTextView.Text = string.Empty;
                            }

                            break;
                        }


                    case TheirMessage:
                        {
                            TheirMessageHolder messageHolder = null;
                            if (view != null)
                                messageHolder = view.Tag as TheirMessageHolder;

                            if (messageHolder == null)
                            {
                                view = _inflater.Inflate(Resource.Layout.TheirMessage, parent, false);
                                messageHolder = new TheirMessageHolder();
                                messageHolder.Element = element;
                                messageHolder.TheirLevelTextView = view.FindViewById<TextView>(Resource.Id.their_level_text_view);
                                messageHolder.TheirMessageTextView = view.FindViewById<TextView>(Resource.Id.their_message_chat_text_view);
                                messageHolder.SentTimeTextView = view.FindViewById<TextView>(Resource.Id.sent_time2);
                                messageHolder.TriangleImageView = view.FindViewById<ImageView>(Resource.Id.triangle_image2);
                                messageHolder.PlayerBadgeButton = view.FindViewById<ImageButton>(Resource.Id.their_player_badge_button);
                                // As with own messages, the click reads the holder's current
                                // Element, which is refreshed on each bind below.
                                messageHolder.PlayerBadgeButton.Click += async (sender, e) => await Command.ExecuteAsync(messageHolder.Element);
                                view.Tag = messageHolder;
                            }
                            messageHolder.TheirMessageTextView.Text = string.Empty;
                            messageHolder.Element = element;

                            UpdateTriangleImage(messageHolder.TriangleImageView);

                            UpdateBadgeImage(messageHolder.PlayerBadgeButton, messageHolder.Element);

                            var name = messageHolder.Element.LookupChildAsString("Name");
                            var message = messageHolder.Element.LookupChildAsString("Message");
                            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(message))
                            {
                                var spannable = new SpannableStringBuilder();
                                spannable.Append(name);
                                spannable.Append(":");
                                spannable.SetSpan(new ForegroundColorSpan(Color.ParseColor("#ed2466")), 0, spannable.Length(), SpanTypes.ExclusiveExclusive);
                                var lastLength = spannable.Length();
                                spannable.Append(" ");
                                spannable.Append(message);
                                spannable.SetSpan(new ForegroundColorSpan(Color.ParseColor("#6f6f6f")), lastLength, spannable.Length(), SpanTypes.ExclusiveExclusive);
                                messageHolder.TheirMessageTextView.TextFormatted = spannable;
                            }

                            var level = messageHolder.Element.LookupChildAsString("Level");
                            if (!string.IsNullOrEmpty(level))
                            {
                                messageHolder.TheirLevelTextView.Text = level;
                            }
                            else
                            {
                                messageHolder.TheirLevelTextView.Text = string.Empty;
                            }

                            var sentTime = messageHolder.Element.LookupChildAsDateTime("SentTime");
                            if (sentTime != null)
                            {
                                messageHolder.SentTimeTextView.Text = GetSentTime(sentTime.Value);
                            }
                            else
                            {
                                messageHolder.SentTimeTextView.Text = string.Empty;
                            }
                            break;
                        }
                }

                return view;
            }

            /// <summary>
            /// Messages sent today show only the local time, and older ones show the full local
            /// date and time. If the conversion throws, the unconverted value's default text is
            /// returned.
            /// </summary>
            private static string GetSentTime(DateTime time)
            {
                try
                {
                    var localTime = time.ToLocalTime();
                    if (DateTime.Today == localTime.Date)
                        return localTime.ToShortTimeString();
                    return localTime.ToString();
                } catch
                {
                    return time.ToString();
                }
            }

            /// <summary>
            /// This is async void, so GetView returns before the image is set. The bitmap is
            /// fetched into the static cache and reused for later rows.
            /// </summary>
            private async void UpdateTriangleImage(ImageView image)
            {
                if (TriangleBitmap == null)
                    TriangleBitmap = await ImageSource.FromFile("DialogTriangle").ToBitmap(image);
                image.SetImageBitmap(TriangleBitmap);
            }

            /// <summary>
            /// Loads the sender's avatar from the Avatar child. When no bitmap comes back, the
            /// background is cleared so a recycled row does not show the previous sender's badge.
            /// </summary>
            private async void UpdateBadgeImage(ImageButton button, ElementViewModel element)
            {
                var bitmap = await ImageSource.FromFile(element.LookupChildAsString("Avatar")).ToBitmap(button);
                if (bitmap != null)
                    button.SetBackground(new BitmapDrawable(bitmap));
                else
                    button.SetBackground(null);
            }

            /// <summary>
            /// Holders derive from Java.Lang.Object so they can be stored in View.Tag. Element is
            /// the message currently bound to the row.
            /// </summary>
            class TheirMessageHolder : Java.Lang.Object
            {
                public TextView TheirLevelTextView { get; set; }
                public TextView TheirMessageTextView { get; set; }
                public TextView SentTimeTextView { get; set; }
                public ImageView TriangleImageView { get; set; }
                public ImageButton PlayerBadgeButton { get; set; }
                public ElementViewModel Element { get; set; }
            }

            class MyMessageHolder : Java.Lang.Object
            {
                public TextView MyLevelTextView { get; set; }
                public TextView MyMessageTextView { get; set; }
                public TextView SentTimeTextView { get; set; }
                public ImageView TriangleImageView { get; set; }
                public ImageButton PlayerBadgeButton { get; set; }
                public ElementViewModel Element { get; set; }
            }

            /// <summary>
            /// System rows have no badge button or click handler, so their holder keeps no element.
            /// </summary>
            class SystemMessageHolder : Java.Lang.Object
            {
                public TextView MessageTextView {get;set;}
            }
        }
    }
}
