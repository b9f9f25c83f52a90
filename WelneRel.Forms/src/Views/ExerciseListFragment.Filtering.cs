/*
 * Lists exercise elements from the resolver, filtered first by mode and then by the chosen skill
 * area and difficulty. Filter does all the work: it runs from the constructor, on every binding
 * context change and after every filter tap, so ItemsSource and the two empty-state labels always
 * match the current mode and filters. A filter tap toggles its choice and re-dims the buttons of
 * its own group before filtering. ExerciseItemTemplate builds each row in code, takes resources
 * from parentValues before the application, and gives its buttons the fragment's particle view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Button = WelneRel.Forms.Xaml.Button;
using ListView = Xamarin.Forms.ListView;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The player's exercises, filtered by skill area and difficulty. Opened with a trainer as
	/// context it lists the exercises still to learn, otherwise the learned ones to start.
	/// </summary>
	public partial class ExerciseListFragment : MaskedContentView
	{
		/// <summary>
		/// Resolver id of the element whose children are the exercises; if it resolves to null,
		/// Filter lists nothing.
		/// </summary>
		private const string ExercisesId = "NBALife.Player.System.Workout.Exercises";

		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

		private Grid _grid;
		private ParticleView _particleView;
		private ListView _exerciseList;
		private Label _nothingToLearn;
		private Label _noExercisesLabel;
		private Button _reactionButton, _balanceButton, _speedButton, _coordinationButton, _strengthButton, _agilityButton;
		private Button _easyButton, _moderateButton, _hardButton, _difficultButton;

		/// <summary>
		/// All means no filtering, so the first Filter shows every exercise of the current mode.
		/// </summary>
		private Stat _stat = Stat.All;
		private Difficulty _difficulty = Difficulty.All;

		public ExerciseListFragment()
		{
			// Filter writes to _exerciseList and both labels, so it has to run after
			// InitializeComponent.
			InitializeComponent();
			Filter();
		}

		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();
			// The mode comes from the binding context, so a new context can flip which exercises
			// qualify.
			Filter();
		}

		/// <summary>
		/// Learning mode is any ElementViewModel context; a null or other context lists learned
		/// exercises.
		/// </summary>
		private bool IsLearning => BindingContext is ElementViewModel;

		/// <summary>
		/// Lists the exercises whose Learned flag fits the mode and whose Stat and Difficulty match
		/// the chosen filters (All matches any).
		/// </summary>
		private void Filter()
		{
			var exercises = _gameViewModel.Resolver.Lookup<ElementViewModel>(ExercisesId);
			// Learned is compared as an int: 0 in learning mode, 1 otherwise. A row with any other
			// value appears in neither mode.
			var learned = IsLearning ? 0 : 1;
			// all holds the mode's exercises before the stat and difficulty filters, so the labels
			// can tell "nothing left to learn" apart from "nothing matches the filters".
			var all = exercises == null
				? new List<ElementViewModel>()
				: exercises.Elements.Where(e => e.LookupChildAsInt("Learned") == learned).ToList();
			// Children are compared with the enum names as strings, so Stat.Speed matches a Stat
			// child of "Speed".
			var shown = all.Where(e =>
				(_stat == Stat.All || e.LookupChildAsString("Stat") == _stat.ToString()) &&
				(_difficulty == Difficulty.All || e.LookupChildAsString("Difficulty") == _difficulty.ToString())).ToList();

			_exerciseList.ItemsSource = shown;
			// In learning mode with no unlearned exercises, only _nothingToLearn shows. With
			// unlearned exercises that all fail the filters, _noExercisesLabel shows instead. The
			// two never show together.
			_nothingToLearn.IsVisible = IsLearning && all.Count == 0;
			_noExercisesLabel.IsVisible = !_nothingToLearn.IsVisible && shown.Count == 0;
		}

		/// <summary>
		/// A second tap on the chosen filter clears it; the chosen button stays lit, the others dim.
		/// </summary>
		private void SelectStat(Stat stat, Button button)
		{
			// Example: with Speed chosen, tapping Speed gives All and every button goes back to
			// opacity 1. Tapping Balance then lights only the balance button and dims the other
			// five to 0.2.
			_stat = _stat == stat ? Stat.All : stat;
			foreach (var b in new[] { _reactionButton, _balanceButton, _speedButton, _coordinationButton, _strengthButton, _agilityButton })
				b.Opacity = _stat == Stat.All || b == button ? 1 : 0.2;
			Filter();
		}

		private void SelectDifficulty(Difficulty difficulty, Button button)
		{
			// Works the same way as SelectStat; difficulty and stat filters are independent and
			// combine with AND in Filter.
			_difficulty = _difficulty == difficulty ? Difficulty.All : difficulty;
			foreach (var b in new[] { _easyButton, _moderateButton, _hardButton, _difficultButton })
				b.Opacity = _difficulty == Difficulty.All || b == button ? 1 : 0.2;
			Filter();
		}

		private void OnReactionClicked(object sender, EventArgs e) => SelectStat(Stat.ReactionTime, _reactionButton);
		private void OnBalanceClicked(object sender, EventArgs e) => SelectStat(Stat.Balance, _balanceButton);
		private void OnSpeedClicked(object sender, EventArgs e) => SelectStat(Stat.Speed, _speedButton);
		private void OnCoordinationClicked(object sender, EventArgs e) => SelectStat(Stat.Coordination, _coordinationButton);
		private void OnStrengthClicked(object sender, EventArgs e) => SelectStat(Stat.Strength, _strengthButton);
		private void OnAgilityClicked(object sender, EventArgs e) => SelectStat(Stat.Agility, _agilityButton);
		private void OnEasyClicked(object sender, EventArgs e) => SelectDifficulty(Difficulty.Easy, _easyButton);
		private void OnModerateClicked(object sender, EventArgs e) => SelectDifficulty(Difficulty.Moderate, _moderateButton);
		private void OnHardClicked(object sender, EventArgs e) => SelectDifficulty(Difficulty.Hard, _hardButton);
		private void OnDifficultClicked(object sender, EventArgs e) => SelectDifficulty(Difficulty.Difficult, _difficultButton);

		/// <summary>
		/// One exercise card: name, skill area and difficulty, run time, and Start (learned) or
		/// Learn (to learn), with the upgrade progress of a learned exercise.
		/// </summary>
		private sealed class ExerciseItemTemplate
		{
			/// <summary>
			/// Resource searches these values in array order before it falls back to the
			/// application.
			/// </summary>
			internal object[] parentValues;
			/// <summary>
			/// Gives ActionButton access to the fragment's _particleView.
			/// </summary>
			internal ExerciseListFragment root;

			internal object LoadDataTemplate()
			{
				var card = new Border
				{
					Margin = ScaledThickness(new Thickness(15, 5)),
					Padding = ScaledThickness(new Thickness(10, 10)),
					BackgroundColor = Resource<Color>("WhiteOpacity10"),
					BorderColor = Resource<Color>("WhiteOpacity20")
				};
				card.SetValue(Border.BorderWidthProperty, Scaled(2));
				card.SetValue(Border.BorderRadiusProperty, Scaled(8));

				// Column 0 holds the three text rows; the Auto column 1 holds the buttons and the
				// upgrade view.
				var grid = new Grid { RowSpacing = Scaled(4) };
				grid.ColumnDefinitions.Add(new ColumnDefinition());
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

				var name = new Label { FontSize = Scaled(16) };
				Bind(name, Label.TextProperty, new ElementExtension { Path = "Id", ToUpper = true });
				name.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
				grid.Children.Add(name);

				var details = new MultiLabel { FontSize = Scaled(12) };
				Bind(details, MultiLabel.Value1Property, new ElementExtension { Path = "Value", Id = "This.Stat" });
				details.Value2 = " · ";
				Bind(details, MultiLabel.Value3Property, new ElementExtension { Path = "Value", Id = "This.Difficulty" });
				Grid.SetRow(details, 1);
				grid.Children.Add(details);

				var time = new Label { FontSize = Scaled(12) };
				Bind(time, Label.TextProperty, new ElementExtension { Path = "Value", Converter = Resource<IValueConverter>("time"), Id = "This.RunTime" });
				time.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Black);
				Grid.SetRow(time, 2);
				grid.Children.Add(time);

				// Start and Learn share column 1, rows 0–1. Their visibility comes from Learned
				// through the "equals" converter with "1" and "0", so which one shows follows each
				// row's flag.
				var start = ActionButton("Start", "This.Start", "1");
				var learn = ActionButton("Learn", "This.Learn", "0");
				grid.Children.Add(start);
				grid.Children.Add(learn);

				// Goes in row 2 of column 1, below the action buttons, which span rows 0 and 1.
				var upgrade = new ExerciseUpgradeButtonView();
				Grid.SetColumn(upgrade, 1);
				Grid.SetRow(upgrade, 2);
				grid.Children.Add(upgrade);

				card.Children.Add(grid);
				// The card is wrapped in a ViewCell because the template supplies ListView cells.
				return new ViewCell { View = card };
			}

			/// <summary>
			/// The button shows only on rows whose Learned flag is the given value.
			/// </summary>
			private Button ActionButton(string textId, string actionId, string learned)
			{
				var button = new AnimatedButton
				{
					Text = Localized(textId),
					FontSize = Scaled(12),
					WidthRequest = Scaled(75),
					HeightRequest = Scaled(38),
					VerticalOptions = LayoutOptions.Center,
					Style = Resource<Style>("collectButton"),
					ParticleView = root._particleView
				};
				button.SetValue(Border.BorderRadiusProperty, Scaled(8));
				Bind(button, VisualElement.IsVisibleProperty, new ElementExtension
				{
					Path = "Value",
					Converter = Resource<IValueConverter>("equals"),
					ConverterParameter = learned,
					Id = "This.Learned"
				});
				// The command comes from an ActionExtension for actionId, resolved against this
				// button.
				button.Command = new ActionExtension { Id = actionId }.GetCommand(button);
				Grid.SetColumn(button, 1);
				Grid.SetRowSpan(button, 2);
				return button;
			}

			/// <summary>
			/// Resources are looked up along parentValues first, then in the application.
			/// </summary>
			private T Resource<T>(string key)
			{
				// Returns the value from the first parent whose own Resources has the key; only
				// after that does it read Application.Current.Resources. The (T) cast throws if
				// the stored value is of another type.
				foreach (var parent in parentValues)
				{
					// Parents that are not VisualElements, or that have no Resources, are skipped.
					if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
						return (T)value;
				}
				return (T)Application.Current.Resources[key];
			}

			/// <summary>
			/// Binds with the row's view as the target, so "This" ids follow the row's exercise.
			/// </summary>
			private static void Bind(BindableObject target, BindableProperty property, ElementExtension extension)
			{
				// The service provider gives the extension this target and property when it builds
				// the binding.
				target.SetBinding(property, ((IMarkupExtension<BindingBase>)extension).ProvideValue(new XamarinXamlServiceProvider(target, property)));
			}

			private static string Localized(string id)
			{
				// No service provider is passed; the localized text comes back upper-cased.
				return ((IMarkupExtension<string>)new LocalizeExtension { ToUpper = true, Id = id }).ProvideValue(null);
			}
		}
	}
}
