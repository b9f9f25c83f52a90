/*
 * Runs a timed drag-and-drop matching game in which six draggable icons, alternating between two
 * image types, are scattered at random non-overlapping spots. Each icon must be dropped onto the
 * fixed target view of its type. A one-second timer drains the progress bar by a fixed step and
 * opens the retry popup when it reaches zero, and matching all six opens it too. Each match hides
 * that icon and reshuffles the rest, so _points and _items keep the same index order throughout.
 * Targets must be placed before icon points are generated, because point generation avoids the
 * target areas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using WelneRel.Core;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
    public partial class AgilityCoordinationDemo : ContentPage
    {
        readonly ISoundManager _soundManager = ServiceContainer.Resolve<ISoundManager>();
        /// <summary>
        /// Icon size used for placement, overlap tests and match tolerance; the target views use
        /// the larger _resourceMatchScale.
        /// </summary>
        readonly double _resourceScale = Xaml.ResolutionExtensions.Scale(60);
        readonly double _resourceMatchScale = Xaml.ResolutionExtensions.Scale(80);

        /// <summary>
        /// Index i of _items always pairs with index i of _points; MoveItems and the unmatched-drop
        /// handler rely on that pairing.
        /// </summary>
        List<DraggableContentView> _items = new List<DraggableContentView>(6);
        Random _rand = new Random(Environment.TickCount);

        List<Point> _points = new List<Point>(6);

        /// <summary>
        /// Matched count for the current round; reaching 6 ends the round, and either popup button
        /// sets it back to 0.
        /// </summary>
        int _counter;
        int _maxX, _maxY;
        /// <summary>
        /// Progress drained per one-second tick, so from 100 a round lasts 20 ticks.
        /// </summary>
        const int _progressIncrement = 5;
        const int _matchTotal = 6;

        Point _agilityPoint;
        Point _coordinationPoint;

        public AgilityCoordinationDemo()
        {
            InitializeComponent();

            _maxX = (int)(Application.Current.MainPage.Width);
            // The vertical range is reduced by the target size; random coordinates are later drawn
            // from [0, _maxX) and [0, _maxY).
            _maxY = (int)Application.Current.MainPage.Height - (int)_resourceMatchScale;

            // Order dependency, setup agility & coordination point first
            SetupMatchingPoints();

            // Setup number points
            SetupPoints();

            // Now set them
            SetupItems();

            // The timer holds only a weak reference, so it doesn't keep the page alive; once the
            // page is collected the callback returns false and the timer stops.
            var weakSelf = new WeakReference<AgilityCoordinationDemo>(this);

            Device.StartTimer(TimeSpan.FromMilliseconds(1000), () =>
            {
                AgilityCoordinationDemo self;
                if (weakSelf.TryGetTarget(out self))
                {
                    self.Update();
                    return true;
                }
                return false;
            });
            // The popup starts detached; Reset adds it back, and its presence in the grid marks
            // that a round is over.
            _itemsGrid.Children.Remove(_yesNoPopup);
        }

        /// <summary>
        /// Runs on each timer tick. While progress remains it only drains it; at zero it opens the
        /// popup once, since a popup already in the grid means Reset has run and is waiting for the
        /// player's choice.
        /// </summary>
        void Update()
        {
            // Counting down
            if (_progress.Value > 0)
            {
                _progress.Value -= _progressIncrement;
                return;
            }

            // Fail
            if (_itemsGrid.Children.Contains(_yesNoPopup))
                return;
            Reset();
            Debug.WriteLine("Failed!");
        }

        void SetupMatchingPoints()
        {
            // A random value minus the target size can be negative; the stored point keeps that
            // value while the view is moved to the position clamped at 0.
            _agilityPoint = new Point(_rand.Next(0, _maxX) - _resourceMatchScale, _rand.Next(0, _maxY) - _resourceMatchScale);
            _agility.TranslateTo(Math.Max(0, _agilityPoint.X), Math.Max(0, _agilityPoint.Y), 250);
            // Redraws the second target until its box doesn't overlap the first, with both boxes
            // using the target size.
            do
            {
                _coordinationPoint = new Point(_rand.Next(0, _maxX) - _resourceMatchScale, _rand.Next(0, _maxY) - _resourceMatchScale);
            } while (CheckPoint(_coordinationPoint, _agilityPoint, _resourceMatchScale, _resourceMatchScale));
            _coordination.TranslateTo(Math.Max(0, _coordinationPoint.X), Math.Max(0, _coordinationPoint.Y), 250);
        }

        /// <summary>
        /// Rejection sampling: draws clamped random points and keeps one only if it overlaps no
        /// accepted point and neither target, ending with exactly six points in _points.
        /// </summary>
        void SetupPoints()
        {
            _points.Clear();

            // Create list of points that don't overlap
            do
            {
                var x = _rand.Next(0, _maxX) - _resourceScale;
                var y = _rand.Next(0, _maxY) - _resourceScale;
                var point = new Point(Math.Max(0, x), Math.Max(0, y));

                if (!CheckPoints(point) && !CheckMatchingPoints(point, _agilityPoint) && !CheckMatchingPoints(point, _coordinationPoint))
                {
                    _points.Add(point);
                }
            } while (_points.Count < 6);
        }

        void MoveItems()
        {
            // Makes a fresh set of six points; hidden, already matched items still get one but
            // aren't moved, so the index pairing with _items stays intact.
            SetupPoints();
            // Order dependency! Points need to correspond to item
            for (var i = 0; i < _points.Count; i++)
            {
                var item = _items[i];
                if (item.IsVisible)
                {
                    var point = _points[i];
                    item.TranslateTo(point.X, point.Y, 200);
                }
            }
        }

        void SetupItems()
        {
            // Setup items
            for (var i = 0; i < _matchTotal; i++)
            {
                var point = _points[i];
                // Even indices get the agility image and odd ones coordination, giving three of
                // each type.
                var agility = i % 2 == 0;
                var itemView = new DraggableContentView
                {
                    Content = new Xaml.Image() { Source = agility ? "Agility" : "Coordination" },
                    TranslationX = point.X,
                    TranslationY = point.Y,
                    HorizontalOptions = LayoutOptions.Start,
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = _resourceScale,
                    HeightRequest = _resourceScale
                };
                itemView.TouchesBegan += (sender, e) =>
                {
                    _soundManager.PlaySound(Xaml.SoundFile.LittleButton);
                };
                // On release the item is checked against the target of its own type; a miss
                // animates it back to the slot stored at its index in _points.
                itemView.TouchEnded += (sender, e) =>
                {
                    // Match
                    if (IsMatched(itemView, agility ? _agility : _coordination))
                    {
                        _particleView.RunAnimation();
                        itemView.IsVisible = false;
                        ++_counter;
                        // With fewer than six matches the remaining visible items are reshuffled;
                        // the sixth match ends the round through Reset.
                        if (_counter < 6)
                            MoveItems();
                        else
                        {
                            Reset();
                        }
                        Debug.WriteLine("Matched");
                    }
                    // Not matched, send it back
                    else
                    {
                        var item = (DraggableContentView)sender;
                        var position = _items.IndexOf(item);
                        var returnPoint = _points[position];
                        itemView.TranslateTo(returnPoint.X, returnPoint.Y, 400);
                    }
                };

                Grid.SetRow(itemView, 1);
                _items.Add(itemView);
                _itemsGrid.Children.Add(itemView);
            }
        }

        /// <summary>
        /// Compares absolute screen positions, and a drop counts when both axis gaps are within one
        /// icon size. With _resourceScale of 60, an item at (200, 300) and a target at (250, 340)
        /// differ by 50 and 40, so it matches.
        /// </summary>
        bool IsMatched(DraggableContentView dragView, View view)
        {
            var dragPoint = dragView.GetAbsolutePosition();
            var viewPoint = view.GetAbsolutePosition();

            return Math.Abs(Math.Abs(dragPoint.X) - Math.Abs(viewPoint.X)) <= _resourceScale && Math.Abs(Math.Abs(dragPoint.Y) - Math.Abs(viewPoint.Y)) <= _resourceScale;
        }

        /// <summary>
        /// Two icon boxes overlap when the new box's left or right edge falls inside the existing
        /// box's x range and its top or bottom edge falls inside its y range. With an existing
        /// point at (100, 100) and size 60, a new point at (130, 50) has x 130 in [100, 160] and
        /// bottom 110 in [100, 160], so it is rejected.
        /// </summary>
        bool CheckPoints(Point newPoint)
        {
            for (var i = 0; i < _points.Count; i++)
            {
                var point = _points[i];
                // Check x's
                if ((newPoint.X >= point.X && newPoint.X <= point.X + _resourceScale) ||
                   (newPoint.X + _resourceScale >= point.X && newPoint.X + _resourceScale <= point.X + _resourceScale))
                {
                    // Check y's
                    if ((newPoint.Y >= point.Y && newPoint.Y <= point.Y + _resourceScale) ||
                        (newPoint.Y + _resourceScale >= point.Y && newPoint.Y + _resourceScale <= point.Y + _resourceScale))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same edge test, but the new box has the icon size and the target box has the larger
        /// target size.
        /// </summary>
        bool CheckMatchingPoints(Point newPoint, Point matchPoint)
        {
            // Check x's
            if ((newPoint.X >= matchPoint.X && newPoint.X <= matchPoint.X + _resourceMatchScale) ||
               (newPoint.X + _resourceScale >= matchPoint.X && newPoint.X + _resourceScale <= matchPoint.X + _resourceMatchScale))
            {
                // Check y's
                if ((newPoint.Y >= matchPoint.Y && newPoint.Y <= matchPoint.Y + _resourceMatchScale) ||
                    (newPoint.Y + _resourceScale >= matchPoint.Y && newPoint.Y + _resourceScale <= matchPoint.Y + _resourceMatchScale))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// General form of the edge test with both box sizes passed in; here it compares target
        /// against target, with the target size on both sides.
        /// </summary>
        bool CheckPoint(Point newPoint, Point matchPoint, double resourceScale, double matchScale)
        {
            // Check x's
            if ((newPoint.X >= matchPoint.X && newPoint.X <= matchPoint.X + matchScale) ||
               (newPoint.X + resourceScale >= matchPoint.X && newPoint.X + resourceScale <= matchPoint.X + matchScale))
            {
                // Check y's
                if ((newPoint.Y >= matchPoint.Y && newPoint.Y <= matchPoint.Y + matchScale) ||
                    (newPoint.Y + resourceScale >= matchPoint.Y && newPoint.Y + resourceScale <= matchPoint.Y + matchScale))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Ends the round: adding the popup makes Update stop acting, and zero progress stops the
        /// countdown; the title reports the count reached.
        /// </summary>
        async void Reset()
        {
            _itemsGrid.Children.Add(_yesNoPopup);
            _progress.Value = 0;
            _title.Text = $"{_counter} out of 6 matched! Retry?";
            await _yesNoPopup.FadeTo(1, 250, Easing.CubicInOut);
        }

        /// <summary>
        /// Clears the count, fades the popup out, then leaves the page.
        /// </summary>
        async void OnNo(object sender, EventArgs e)
        {
            _counter = 0;
            await _yesNoPopup.FadeTo(0, 250, Easing.CubicInOut);
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Starts a new round. All items are shown again, and the targets are moved before
        /// MoveItems so the new item points avoid their new spots. The countdown then restarts from
        /// full progress.
        /// </summary>
        async void OnYes(object sender, EventArgs e)
        {
            await _yesNoPopup.FadeTo(0, 250, Easing.CubicInOut);
            _itemsGrid.Children.Remove(_yesNoPopup);
            for (var i = 0; i < _items.Count; i++)
            {
                _items[i].IsVisible = true;
            }
            SetupMatchingPoints();
            MoveItems();
            _progress.Value = 100;
            _counter = 0;
        }
    }
}
