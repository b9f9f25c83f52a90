/*
 * Builds the workout exercise list in code as a three-row grid. The rows hold six skill-category
 * buttons, a separator line, and a shared area where a confetti effect, a four-button difficulty
 * bar and an exercise list overlap. Each button gets an icon and a localized label, and its
 * Clicked event is wired to the handler passed in. The list's rows come from an
 * ExerciseItemTemplate, which is given the template, list, grid and this view. Its footer holds
 * two hidden messages. Sizes and texts come from markup extensions that are called directly with a
 * null provider.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelneRel.Forms.Xaml;

using Button = WelneRel.Forms.Xaml.Button;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
	public partial class ExerciseListFragment : MaskedContentView
	{
		/// <summary>
		/// Rows: 0 holds the skill buttons, 1 a scaled 20-unit band with the separator, 2 is shared
		/// by the confetti, difficulty bar and list; later children draw over earlier ones, and the
		/// list's 60-unit top margin leaves the 44-unit difficulty bar visible.
		/// </summary>
		private void InitializeComponent()
		{
			SetValue( Theme.TutorialIdProperty, "Tutorial-ExerciseList" );
			SetValue( Theme.StartColorProperty, Application.Current.Resources[ "WorkoutStartColor" ] );
			SetValue( Theme.EndColorProperty, Application.Current.Resources[ "WorkoutEndColor" ] );
			StyleId = "WorkoutExerciseList";

			_grid = new Grid { RowSpacing = 0 };
			_grid.RowDefinitions.Add( new RowDefinition { Height = GridLength.Auto } );
			_grid.RowDefinitions.Add( new RowDefinition { Height = ((IMarkupExtension<GridLength>)new ScaleGridLengthExtension { Value = new GridLength( 20 ) }).ProvideValue( null ) } );
			_grid.RowDefinitions.Add( new RowDefinition() );

			// Skill area buttons
			var categoryGrid = new Grid { Margin = ScaledThickness( new Thickness( 15, 15, 15, 0 ) ) };
			for( int column = 0; column < 6; column++ )
				categoryGrid.ColumnDefinitions.Add( new ColumnDefinition() );

			_reactionButton = CreateCategoryButton( 0, "ReactionTime.png", "ReactionTime", OnReactionClicked );
			categoryGrid.Children.Add( _reactionButton );
			_balanceButton = CreateCategoryButton( 1, "Balance.png", "Balance", OnBalanceClicked );
			categoryGrid.Children.Add( _balanceButton );
			_speedButton = CreateCategoryButton( 2, "Speed.png", "Speed", OnSpeedClicked );
			categoryGrid.Children.Add( _speedButton );
			_coordinationButton = CreateCategoryButton( 3, "Coordination.png", "Coordination", OnCoordinationClicked );
			categoryGrid.Children.Add( _coordinationButton );
			_strengthButton = CreateCategoryButton( 4, "Strength.png", "Strength", OnStrengthClicked );
			categoryGrid.Children.Add( _strengthButton );
			_agilityButton = CreateCategoryButton( 5, "Agility.png", "Agility", OnAgilityClicked );
			categoryGrid.Children.Add( _agilityButton );
			_grid.Children.Add( categoryGrid );

			var separator = new BoxView
			{
				Margin = ScaledThickness( new Thickness( 15, 0 ) ),
				VerticalOptions = LayoutOptions.Center,
				HeightRequest = Scaled( 1 ),
				BackgroundColor = (Color)Application.Current.Resources[ "WhiteOpacity20" ]
			};
			Grid.SetRow( separator, 1 );
			_grid.Children.Add( separator );

			_particleView = new ParticleView
			{
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = Scaled( 180 )
			};
			Grid.SetRow( _particleView, 2 );
			_particleView.SetValue( ParticleView.EffectTypeProperty, ParticleEffectType.Confetti );
			_grid.Children.Add( _particleView );

			// Difficulty buttons
			var difficultyBorder = new Border
			{
				Margin = ScaledThickness( new Thickness( 15, 0 ) ),
				VerticalOptions = LayoutOptions.Start,
				HeightRequest = Scaled( 44 ),
				BackgroundColor = (Color)Application.Current.Resources[ "Opacity20" ],
				BorderColor = (Color)Application.Current.Resources[ "WhiteOpacity20" ]
			};
			Grid.SetRow( difficultyBorder, 2 );
			difficultyBorder.SetValue( Xamarin.Forms.Layout.PaddingProperty, ScaledThickness( new Thickness( 5, 5 ) ) );
			difficultyBorder.SetValue( Border.BorderWidthProperty, Scaled( 2 ) );
			difficultyBorder.SetValue( Border.BorderRadiusProperty, Scaled( 8 ) );

			var difficultyStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.Center
			};
			_easyButton = CreateDifficultyButton( "TrainerEasy.png", "Easy", OnEasyClicked );
			difficultyStack.Children.Add( _easyButton );
			_moderateButton = CreateDifficultyButton( "TrainerModerate.png", "Mod", OnModerateClicked );
			difficultyStack.Children.Add( _moderateButton );
			_hardButton = CreateDifficultyButton( "TrainerHard.png", "Hard", OnHardClicked );
			difficultyStack.Children.Add( _hardButton );
			_difficultButton = CreateDifficultyButton( "TrainerDifficult.png", "Diff", OnDifficultClicked );
			difficultyStack.Children.Add( _difficultButton );
			difficultyBorder.Children.Add( difficultyStack );
			_grid.Children.Add( difficultyBorder );

			// Exercise list
			_exerciseList = new ListView
			{
				Margin = ScaledThickness( new Thickness( 0, 60, 0, 0 ) ),
				SeparatorVisibility = SeparatorVisibility.None,
				BackgroundColor = Color.Transparent,
				RowHeight = ((IMarkupExtension<int>)new ScaleIntExtension { Value = 180 }).ProvideValue( null )
			};
			Grid.SetRow( _exerciseList, 2 );

			var itemTemplate = new ExerciseItemTemplate();
			var template = new DataTemplate( itemTemplate.LoadDataTemplate );
			itemTemplate.parentValues = new object[] { template, _exerciseList, _grid, this };
			itemTemplate.root = this;
			_exerciseList.ItemTemplate = template;

			var footer = new StackLayout
			{
				HeightRequest = Scaled( 100 ),
				Padding = ScaledThickness( new Thickness( 0, 30, 0, 0 ) )
			};

			_nothingToLearn = new Label
			{
				IsVisible = false,
				Text = Localized( new LocalizeExtension { ToUpper = true, Id = "NoExercisesToLearn" } ),
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = Scaled( 10 )
			};
			_nothingToLearn.SetValue( Fonts.FontTypeProperty, (FontType?)FontType.Bold );
			footer.Children.Add( _nothingToLearn );

			_noExercisesLabel = new Label
			{
				IsVisible = false,
				Text = Localized( new LocalizeExtension { ToUpper = true, Id = "NoExercises" } ),
				HorizontalTextAlignment = TextAlignment.Center,
				FontSize = Scaled( 10 )
			};
			_noExercisesLabel.SetValue( Fonts.FontTypeProperty, (FontType?)FontType.Bold );
			footer.Children.Add( _noExercisesLabel );

			_exerciseList.Footer = footer;
			_grid.Children.Add( _exerciseList );

			Content = _grid;
		}

		/// <summary>
		/// The column must match the order in the six-column grid, 0 to 5; a repeated column stacks
		/// two buttons in one cell.
		/// </summary>
		private static Button CreateCategoryButton( int column, string imageFile, string textId, EventHandler clicked )
		{
			var button = new Button
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				BackgroundColor = Color.Transparent
			};
			// Each call makes a new button, so each handler is subscribed exactly once.
			button.Clicked += clicked;
			Grid.SetColumn( button, column );

			var content = new StackLayout();
			content.Children.Add( CreateIcon( imageFile ) );
			// The label uses the Abbreviation tag and keeps its case, while the difficulty labels
			// are upper-cased instead.
			content.Children.Add( new Label
			{
				Text = Localized( new LocalizeExtension { Tag = "Abbreviation", Id = textId } ),
				FontSize = Scaled( 12 ),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			} );
			button.Children.Add( content );
			return button;
		}

		private static Button CreateDifficultyButton( string imageFile, string textId, EventHandler clicked )
		{
			var button = new Button();
			// The horizontal padding is scaled from 5 units and the vertical padding is 0. This
			// keeps space between the four buttons without making the 44-unit bar taller.
			button.SetValue( Xamarin.Forms.Layout.PaddingProperty, ScaledThickness( new Thickness( 5, 0 ) ) );
			button.Clicked += clicked;
			button.HorizontalOptions = LayoutOptions.Center;
			button.VerticalOptions = LayoutOptions.Center;
			button.BackgroundColor = Color.Transparent;

			// The stack is horizontal, so the icon sits beside its text, while the category
			// buttons stack the icon above the label.
			var content = new StackLayout { Orientation = StackOrientation.Horizontal };
			content.Children.Add( CreateIcon( imageFile ) );
			content.Children.Add( new Label
			{
				Text = Localized( new LocalizeExtension { ToUpper = true, Id = textId } ),
				FontSize = Scaled( 11 ),
				HorizontalTextAlignment = TextAlignment.Center,
				VerticalTextAlignment = TextAlignment.Center
			} );
			button.Children.Add( content );
			return button;
		}

		private static Image CreateIcon( string imageFile )
		{
			var icon = new Image
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			// Uses the platform image source property because the local Image alias wraps the
			// Forms image.
			icon.SetValue( Xamarin.Forms.Image.SourceProperty, ImageSource.FromFile( imageFile ) );
			return icon;
		}

		private static double Scaled( double value )
		{
			// Markup extensions are called directly with a null service provider, so scaling must
			// not depend on XAML context.
			return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue( null );
		}

		private static Thickness ScaledThickness( Thickness value )
		{
			return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue( null );
		}

		private static string Localized( LocalizeExtension extension )
		{
			// The caller sets Id, Tag and ToUpper before this call, so they decide the returned
			// text.
			return ((IMarkupExtension<string>)extension).ProvideValue( null );
		}
	}
}
