/*
 * Builds the practice screen entirely in code. It has a header for the current drill (icon, level,
 * name, progress, time left), a sprint-energy bar with a sprint button, and a two-column drill
 * list. Every dynamic part is an ElementExtension binding on an element id. Visibility flips on
 * the practice queue's IsRunning and on whether the current practice Value is empty. The helpers
 * at the end resolve markup extensions into plain values for the builder.
 */
using System;
using System.Windows.Input;
using WelneRel.Core.Services;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using ContentView = Xamarin.Forms.ContentView;
using Image = WelneRel.Forms.Xaml.Image;
using ItemsView = WelneRel.Forms.Xaml.ItemsView;
using ParticleView = WelneRel.Forms.Xaml.ParticleView;
using ProgressBar = WelneRel.Forms.Xaml.ProgressBar;

namespace WelneRel.Forms.Views
{
    public partial class PracticeSystemFragment : MaskedContentView
    {
        /// <summary>
        /// Bindings on this key read its Value as the current drill; an empty Value hides the
        /// header and stops the collect button's repeat animation.
        /// </summary>
        private const string CurrentPracticeId = "DalvaVan.Player.System.Practice.CurrentPracticeId";
        /// <summary>
        /// The queue's IsRunning switches the header between running (progress, timer, speed-up,
        /// sprint) and finished (complete label, collect button).
        /// </summary>
        private const string PracticeQueueId = "Player.Queues.PracticeQueue";
        /// <summary>
        /// The sprint bar takes its maximum from this element's OutputMax and its fill from its
        /// Value.
        /// </summary>
        private const string SprintEnergyId = "Player.Resources.SprintEnergy";

        public PracticeSystemFragment()
        {
            // All bindings and commands exist only after this call returns.
            InitializeComponent();
        }

        /// <summary>
        /// Builds the view in code from markup extensions; the particle view is created first so
        /// the collect button can be given it.
        /// </summary>
        private void InitializeComponent()
        {
            var particleView = new ParticleView();
            _particleView = particleView;

            Resources = new ResourceDictionary();
            Resources.Add("practiceColorConverter", new PracticeColorConverter());
            SetValue(Theme.TutorialIdProperty, "Tutorial-Practice");
            SetValue(Theme.StartColorProperty, AppResource("PracticeStartColor"));
            SetValue(Theme.EndColorProperty, AppResource("PracticeEndColor"));
            SetValue(Theme.AngleProperty, -55d);
            StyleId = "PracticeSystem";

            var rootLayout = new StackLayout { Spacing = 0 };

            // Current practice header
            var headerGrid = new Grid
            {
                Margin = ScaledThickness(new Thickness(30, 30, 30, 0)),
                Padding = ScaledThickness(new Thickness(5, 10, 10, 20)),
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            headerGrid.SetBinding(IsVisibleProperty, ElementBinding(new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)AppResource("notEquals"),
                ConverterParameter = "",
                Id = CurrentPracticeId
            }));
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaledGridLength(new GridLength(95)) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = ScaledGridLength(new GridLength(75)) });

            var practiceIcon = new Image
            {
                WidthRequest = Scaled(225),
                HeightRequest = Scaled(175)
            };
            practiceIcon.SetBinding(Xamarin.Forms.Image.SourceProperty, ElementBinding(new ElementExtension
            {
                Path = "Value",
                Tag = "Icon",
                Id = CurrentPracticeId
            }));
            headerGrid.Children.Add(practiceIcon);

            var levelGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End,
                Margin = ScaledThickness(new Thickness(0, -50, 0, 0)),
                TranslationX = Scaled(10)
            };
            levelGrid.Children.Add(new Image { Source = "LevelTAG" });

            var levelLabel = new Label
            {
                FontSize = Scaled(12),
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TranslationY = Scaled(-1)
            };
            levelLabel.SetBinding(Label.TextProperty, ElementBinding(new ElementExtension
            {
                Path = "Value",
                Trigger = "DalvaVan.Player.System.Practice.CurrentPracticeId.Value",
                Id = "Player.System.Practice.CurrentPracticeId.DrillLevel"
            }));
            levelLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            levelGrid.Children.Add(levelLabel);
            headerGrid.Children.Add(levelGrid);

            var infoStack = new StackLayout
            {
                Spacing = Scaled(3),
                VerticalOptions = LayoutOptions.Center,
                Margin = ScaledThickness(new Thickness(15, 0, 0, 0))
            };
            Grid.SetColumn(infoStack, 1);

            var nameLabel = new Label { FontSize = Scaled(16) };
            nameLabel.SetBinding(Label.TextProperty, ElementBinding(new ElementExtension
            {
                Path = "Value",
                ToUpper = true,
                Id = CurrentPracticeId
            }));
            nameLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            infoStack.Children.Add(nameLabel);

            var practiceProgress = new ProgressBar
            {
                HeightRequest = Scaled(14),
                BackgroundColor = (Color)AppResource("WhiteOpacity10"),
                WidthRequest = Scaled(85),
                Margin = ScaledThickness(new Thickness(-2, 0, 0, 2)),
                HorizontalOptions = LayoutOptions.Start
            };
            practiceProgress.SetBinding(IsVisibleProperty, ElementBinding(new ElementExtension
            {
                Path = "IsRunning",
                Id = PracticeQueueId
            }));
            practiceProgress.SetValue(ProgressBar.MinimumProperty, 0d);
            practiceProgress.SetValue(ProgressBar.CornerRadiusProperty, Scaled(8));
            practiceProgress.BarColor = (Color)AppResource("WorkoutProgressBarStart");
            practiceProgress.BarBorderColor = (Color)AppResource("WhiteOpacity10");
            practiceProgress.SetValue(ProgressBar.MaximumProperty, 100d);
            practiceProgress.SetBinding(ProgressBar.ValueProperty, ElementBinding(new ElementExtension
            {
                Path = "PercentComplete",
                Id = PracticeQueueId
            }));
            practiceProgress.SetValue(ProgressBar.BorderWidthProperty, Scaled(2));
            infoStack.Children.Add(practiceProgress);

            var timerStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = Scaled(2)
            };
            timerStack.SetBinding(IsVisibleProperty, ElementBinding(new ElementExtension
            {
                Path = "IsRunning",
                Id = PracticeQueueId
            }));
            timerStack.Children.Add(new Image { Source = "StopwatchIcon" });

            var timeLabel = new Label
            {
                FontSize = Scaled(11),
                VerticalTextAlignment = TextAlignment.Center
            };
            timeLabel.SetBinding(Label.TextProperty, ElementBinding(new ElementExtension
            {
                Path = "TimeRemaining",
                Converter = (IValueConverter)AppResource("time"),
                Id = PracticeQueueId
            }));
            timeLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            timerStack.Children.Add(timeLabel);
            infoStack.Children.Add(timerStack);

            var completeLabel = new Label
            {
                Text = Localized("Complete", true),
                FontSize = Scaled(10)
            };
            completeLabel.SetBinding(IsVisibleProperty, ElementBinding(new ElementExtension
            {
                Path = "IsRunning",
                Converter = (IValueConverter)AppResource("notEquals"),
                ConverterParameter = "True",
                Id = PracticeQueueId
            }));
            completeLabel.SetValue(Fonts.FontTypeProperty, FontType.Italic);
            infoStack.Children.Add(completeLabel);
            headerGrid.Children.Add(infoStack);

            particleView.SetValue(ParticleView.EffectTypeProperty, ParticleEffectType.Sparks);
            Grid.SetColumn(particleView, 2);
            headerGrid.Children.Add(particleView);

            var speedUpButton = new Button
            {
                BackgroundColor = Color.Transparent,
                HeightRequest = Scaled(30),
                WidthRequest = Scaled(36),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.End
            };
            speedUpButton.SetValue(Button.ElementIdProperty, "Practice-SpeedUp");
            speedUpButton.SetValue(Button.ArrowRotateProperty, -90d);
            speedUpButton.SetValue(Button.ArrowTranslateXProperty, Scaled(-20));
            speedUpButton.SetBinding(IsVisibleProperty, ElementBinding(new ElementExtension
            {
                Path = "IsRunning",
                Id = PracticeQueueId
            }));
            Grid.SetColumn(speedUpButton, 2);
            speedUpButton.SetValue(Button.CommandProperty, ((IMarkupExtension<ICommand>)new NavigateExtension
            {
                Mode = NavigationMode.Popup,
                Type = typeof(SpeedUpPopup),
                Element = PracticeQueueId,
                Operation = NavigationOperation.Forward
            }).ProvideValue(null));
            speedUpButton.Children.Add(new Image { Source = "SpeedUps.png" });
            headerGrid.Children.Add(speedUpButton);

            var collectButton = new AnimatedButton
            {
                Style = (Style)AppResource("collectButton"),
                HeightRequest = Scaled(44),
                WidthRequest = Scaled(75),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            collectButton.SetValue(Button.ShouldDelayArrowProperty, true);
            collectButton.SetValue(Button.ElementIdProperty, "Practice-Collect");
            collectButton.SetValue(Button.ArrowRotateProperty, -90d);
            collectButton.SetValue(Button.ArrowTranslateXProperty, Scaled(-20));
            collectButton.SetBinding(IsVisibleProperty, ElementBinding(new ElementExtension
            {
                Path = "IsRunning",
                Converter = (IValueConverter)AppResource("equals"),
                ConverterParameter = "False",
                Id = PracticeQueueId
            }));
            collectButton.SetValue(Border.BorderRadiusProperty, Scaled(8));
            Grid.SetColumn(collectButton, 2);
            collectButton.SetValue(Button.CommandProperty, ActionCommand("DalvaVan.Player.System.Practice.CurrentPracticeId.Collect"));
            collectButton.SetBinding(Animations.RepeatProperty, ElementBinding(new ElementExtension
            {
                Path = "Value",
                Converter = (IValueConverter)AppResource("notEquals"),
                ConverterParameter = "",
                Id = CurrentPracticeId
            }));
            collectButton.SetValue(Button.TextProperty, Localized("Collect", true));
            collectButton.SetValue(Button.FontSizeProperty, Scaled(12));
            collectButton.ParticleView = particleView;
            collectButton.SetValue(Animations.AnimationProperty, AnimationType.Shake);
            headerGrid.Children.Add(collectButton);

            rootLayout.Children.Add(headerGrid);

            // Sprint energy
            var sprintStack = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = Scaled(10),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = Scaled(88)
            };
            sprintStack.SetBinding(IsVisibleProperty, ElementBinding(new ElementExtension
            {
                Path = "IsRunning",
                Id = PracticeQueueId
            }));

            var sprintProgress = new ProgressBar
            {
                HeightRequest = Scaled(14),
                WidthRequest = Scaled(245),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            sprintProgress.SetBinding(IsVisibleProperty, ElementBinding(new ElementExtension
            {
                Path = "IsRunning",
                Id = PracticeQueueId
            }));
            sprintProgress.SetValue(ProgressBar.MinimumProperty, 0d);
            sprintProgress.SetValue(ProgressBar.CornerRadiusProperty, Scaled(8));
            sprintProgress.BarColor = (Color)AppResource("SprintStart");
            sprintProgress.SetValue(ProgressBar.HasVerticalGradientProperty, true);
            sprintProgress.EndBarColor = (Color)AppResource("SprintEnd");
            sprintProgress.BarBorderColor = (Color)AppResource("WhiteOpacity10");
            sprintProgress.SetBinding(ProgressBar.MaximumProperty, ElementBinding(new ElementExtension
            {
                Path = "OutputMax",
                Id = SprintEnergyId
            }));
            sprintProgress.SetBinding(ProgressBar.ValueProperty, ElementBinding(new ElementExtension
            {
                Path = "Value",
                Trigger = "Player.Resources.SprintEnergy.Value",
                Id = SprintEnergyId
            }));
            sprintProgress.SetValue(ProgressBar.BorderWidthProperty, Scaled(2));
            sprintStack.Children.Add(sprintProgress);

            var sprintButton = new Button
            {
                StartColor = (Color)AppResource("SprintStart"),
                EndColor = (Color)AppResource("SprintEnd"),
                WidthRequest = Scaled(75),
                HeightRequest = Scaled(44),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center
            };
            sprintButton.SetValue(Button.ElementIdProperty, "Practice-Sprint");
            sprintButton.SetValue(Button.ShouldDelayArrowProperty, true);
            sprintButton.SetValue(Border.BorderRadiusProperty, Scaled(8));
            sprintButton.SetValue(Button.TextProperty, Localized("Sprint", false));
            sprintButton.SetValue(Button.FontSizeProperty, Scaled(14));
            sprintButton.SetValue(Button.CommandProperty, ActionCommand("System.Practice.CurrentPracticeId.Sprint"));
            sprintStack.Children.Add(sprintButton);

            rootLayout.Children.Add(sprintStack);

            // Drill list
            var drillStack = new StackLayout
            {
                Margin = ScaledThickness(new Thickness(0, 15, 0, 0)),
                Spacing = Scaled(10)
            };

            var drillsTitle = new LabelStack { HorizontalOptions = LayoutOptions.Center };
            drillsTitle.SetValue(LabelStack.FontSizeProperty, Scaled(18));
            drillsTitle.SetValue(Fonts.FontTypeProperty, FontType.Black);
            drillsTitle.SetValue(Animations.DelayProperty, 300);
            drillsTitle.SetValue(LabelStack.TextProperty, Localized("PracticeDrills", true));
            drillStack.Children.Add(drillsTitle);

            var drillsView = new ItemsView();
            drillsView.SetValue(ItemsView.ColumnsProperty, 2);
            drillsView.SetBinding(ItemsView.ItemsSourceProperty, ElementBinding(new ElementExtension
            {
                Path = "Elements",
                Id = "DalvaVan.Game.Systems.PracticeSystem.DrillList"
            }));
            drillsView.SetValue(ItemsView.ItemTemplateProperty, new DataTemplate(LoadDrillTemplate));
            drillsView.SetValue(ContentView.ContentProperty, new Grid
            {
                Margin = ScaledThickness(new Thickness(30, 0, 30, 100)),
                ColumnSpacing = 15,
                RowSpacing = 10
            });
            drillStack.Children.Add(drillsView);

            rootLayout.Children.Add(new ScrollView { Content = drillStack });

            SetValue(ContentView.ContentProperty, rootLayout);
        }

        private static object AppResource(string key)
        {
            // Reads the application-wide dictionary, so Application.Current and each requested key
            // must be set up before this view is built.
            return Application.Current.Resources[key];
        }

        private static BindingBase ElementBinding(ElementExtension extension)
        {
            // ProvideValue gets a null service provider, so each extension used here must work
            // without one.
            return ((IMarkupExtension<BindingBase>)extension).ProvideValue(null);
        }

        /// <summary>
        /// Passes the value through ScaleExtension so every size follows the same scale factor.
        /// </summary>
        private static double Scaled(double value)
        {
            return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
        }

        private static Thickness ScaledThickness(Thickness value)
        {
            // Used for margins and paddings, so every side follows the same scale as single sizes.
            return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
        }

        private static GridLength ScaledGridLength(GridLength value)
        {
            return ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = value }).ProvideValue(null);
        }

        /// <summary>
        /// ToUpper is set only when asked, leaving the extension's default otherwise.
        /// </summary>
        private static string Localized(string id, bool toUpper)
        {
            var extension = new LocalizeExtension { Id = id };
            if (toUpper)
            {
                extension.ToUpper = true;
            }
            // Used for every localized label and button text in this view.
            return ((IMarkupExtension<string>)extension).ProvideValue(null);
        }

        private static ICommand ActionCommand(string id)
        {
            // Gives the collect and sprint buttons the commands named by these action ids.
            return ((IMarkupExtension<ICommand>)new ActionExtension { Id = id }).ProvideValue(null);
        }
    }
}
