/*
 * Builds a screen with one row per rating category: a button showing the category name beside a
 * wheel for picking a number. When a RankingForm becomes the binding context, each wheel except
 * the Features one is bound so that its value is written into the matching rating property on the
 * form. Pressing a button submits that category through the form. On success the page briefly
 * shows its mask and closes; on a reported error it lists which ratings are still missing.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using static WelneRel.Core.Location;

namespace WelneRel.Forms.Views
{
    public partial class RankingsFragment : Xaml.MaskedContentView
    {
        private Xaml.GridLayout layout;
        /// <summary>
        /// One wheel per category value below Count; index i belongs to category i + 1, so index 0
        /// is Features.
        /// </summary>
        private Xaml.ChoiceWheel[] wheels = new Xaml.ChoiceWheel[(int)Categories.Count - 1];

        public RankingsFragment()
        {
            // The index-to-category mapping (i + 1) in both the constructor and the binding loop
            // depends on Features having the value 1.
            Debug.Assert(Categories.Features == (Categories)1);

            // Two equal star-width columns hold the buttons and the wheels.
            this.layout = new Xaml.GridLayout((int)Categories.Count - 1)
            {
                ColumnSpacing = 10,
                RowSpacing = 10,
                ColumnDefinitions = {
                    new ColumnDefinition
                    {
                        Width = new
                            GridLength(1, GridUnitType.Star)
                    },
                    new ColumnDefinition
                    {
                        Width = new
                            GridLength(1, GridUnitType.Star)
                    }
                }
            };

            var buttons = new Xaml.XamlButton[(int)Categories.Count - 1];
            for (int i = 0; i < wheels.Length; i++)
            {
                // With Features == 1, i = 0 gives Features and i = 1 gives the next category; the
                // local is declared inside the loop, so each button's lambda keeps its own
                // category.
                var category = (Categories)(i + 1);
                this.wheels[i] = new Xaml.ChoiceWheel(0, 999, 1)
                {
                    HorizontalOptions = LayoutOptions.Center
                };
                buttons[i] = new Xaml.XamlButton(category.ToString())
                {
                    Action = (btn) => this.OnRateClicked(category),
                    BorderColor = Color.Silver,
                    BorderWidth = 1,
                    BorderRadius = 8,
                    ContentColor = Color.White,
                    FontAttributes = FontAttributes.Bold
                };
                // Each row i places the button at (i, 0) and its wheel at (i, 1).
                layout.AddItem(i, 0, false, buttons[i]);
                layout.AddItem(i, 1, false, this.wheels[i]);
            }

            layout.AddStackedGroup(new Xaml.IDelayed<View>[] {
                Layout.CreateDelayed(layout, buttons),
                Layout.CreateDelayed(layout, this.wheels)
            }, 0, false, false);

            this.Content = new Xaml.YawScrollView
            {
                Content = this.layout
            };
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Any mask still showing from an earlier submit is hidden when a new context arrives.
            this.IsMaskVisible = false;
            var form = this.BindingContext as RankingForm;
            if (form != null)
            {
                // i advances once per visited category, Features included, so wheel i matches the
                // category only while the enum values run in order from Features with no gaps.
                int i = 0;
                // Enum.GetValues returns the values sorted by their numbers; Count is skipped
                // because it only sizes the arrays.
                foreach (var category in Enum.GetValues(typeof(Categories)).OfType<Categories>().Where(x => x != Categories.Count))
                {
                    switch (category)
                    {
                        case Categories.Features:
                            // The Features wheel gets no binding and keeps no form value.
                            break;
                        case Categories.Overall:
                            this.wheels[i].BindingContext = form;
                            // OneWayToSource pushes the wheel's value into the form; later changes
                            // on the form do not move the wheel back.
                            this.wheels[i].SetBinding(
                                Xaml.ChoiceWheel.ValueProperty,
                                new Binding("OverallRating", BindingMode.OneWayToSource));
                            break;
                        case Categories.Visual:
                            this.wheels[i].BindingContext = form;
                            this.wheels[i].SetBinding(
                                Xaml.ChoiceWheel.ValueProperty,
                                new Binding("VisualRating", BindingMode.OneWayToSource));
                            break;
                        case Categories.Sound:
                            this.wheels[i].BindingContext = form;
                            this.wheels[i].SetBinding(
                                Xaml.ChoiceWheel.ValueProperty,
                                new Binding("SoundRating", BindingMode.OneWayToSource));
                            break;
                        case Categories.ChanceRandom:
                            this.wheels[i].BindingContext = form;
                            this.wheels[i].SetBinding(
                                Xaml.ChoiceWheel.ValueProperty,
                                new Binding("ChanceRandomRating", BindingMode.OneWayToSource));
                            break;
                        case Categories.GameplayDevelopment:
                            this.wheels[i].BindingContext = form;
                            this.wheels[i].SetBinding(
                                Xaml.ChoiceWheel.ValueProperty,
                                new Binding("GameplayDevelopmentRating", BindingMode.OneWayToSource));
                            break;
                        case Categories.Count:
                        default:
                            // Any category not listed here stops the binding with an exception.
                            throw new Exception("invalid");
                    }
                    i = i + 1;
                }
            }
        }

        /// <summary>
        /// The clicked button's category is passed on, so only that category is submitted.
        /// </summary>
        private async void OnRateClicked(Categories cat)
        {
            var form = this.BindingContext as RankingForm;
            if (form == null)
            {
                // With no RankingForm bound there is nothing to submit, and the click is ignored.
                return;
            }
            
            if (await form.TrySubmit(cat))
            {
                // The mask stays up for 1.5 seconds as confirmation, then the page is popped.
                this.IsMaskVisible = true;
                await Task.Delay(1500);
                this.IsMaskVisible = false;
                this.OwningFullSizePage.PopAsync();
            }
            else if (form.LastSubmitError != null)
            {
                // display error
                var sb = new StringBuilder();

                sb.AppendLine("Please rate your response in the following categories:");
                sb.AppendLine();
                // Features and Count are left out of the report, so the message covers only the
                // rated categories.
                foreach (var category in Enum.GetValues(typeof(Categories)).OfType<Categories>().Where(x => x != Categories.Count && x != Categories.Features))
                {
                    // Categories in the error set are marked with an arrow; every other category
                    // is reported as received.
                    if (form.LastSubmitError.Contains(category))
                    {
                        sb.AppendLine(" -> " + category.ToString());
                    }
                    else
                    {
                        sb.AppendLine("    " + category.ToString() + " rating received.");
                    }

                }

                await DisplayAlert("Failed to submit", sb.ToString(), "Ok");
            }
        }

        private sealed partial class WheelContext
        {
            internal object[] parentValues;
            internal RankingsFragment root;

            public WheelContext()
            {
            }
        }
    }
}
