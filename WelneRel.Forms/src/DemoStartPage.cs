/*
 * Builds a menu page of demos and tests as a table of titled sections, each row a text cell whose
 * tap command opens one demo. Most rows push a new page onto this page's own navigation stack, so
 * the user can come back to the menu. The "< Back" and memory-leak rows instead go through the
 * shared navigation service to replace the app's main page, which leaves this menu behind. All
 * rows are created once, in the constructor.
 */
using System;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Forms.Xaml;
using WelneRel.Forms.Views;

namespace WelneRel.Forms
{
	public class DemoStartPage : ContentPage
	{
		/// <summary>
		/// Resolved once at construction and used by the memory-leak row's command.
		/// </summary>
		readonly NavigationService _navigation;

		public DemoStartPage()
		{
			// NavigationService must already be registered in ServiceContainer when this page is
			// constructed.
			_navigation = ServiceContainer.Resolve<NavigationService>();

			Title = "Demos";

			// The table is built here and not changed later, so adding a demo means adding a cell
			// to one of these sections.
			Content = new TableView
			{
				Root = new TableRoot
				{
					new TableSection("Oops")
					{
						// Unlike the other rows, this one exits the demo area instead of stacking
						// a page on top of the menu.
						new TextCell { Text = "< Back", Command = new Command(() => 
							{
								// Resolves the service again each time the row is tapped rather
								// than using the cached _navigation field.
								ServiceContainer.Resolve<NavigationService>().SetMainPage<LoginPage>();
							})}
					},

					new TableSection("Tests")
					{
						new TextCell
						{
							// Like every cell here, this one runs its command on the UI thread
							// when tapped, and has no detail text or icon.
							Text = "Check Memory Leak",
							Command = new Command(() => {
								// Replaces the main page first, so this menu is no longer shown
								// after the tap.
								_navigation.SetMainPage<MemoryPage>();
								// Runs after SetMainPage, so the root fragment is set once
								// MemoryPage is the main page.
								_navigation.SetRootFragment<MemoryFragment>();
							})
						},
						new TextCell {Text = "Check Android Crash", Command = new Command(() => { Navigation.PushAsync(new AndroidCrashPage());}) },        
					},

					new TableSection ("Health system")
					{
						new TextCell { Text = "Beacon for health system", Command = new Command(() => { Navigation.PushAsync(new BeaconPage()); }) },
					},

					new TableSection("Mini Game Pages")
					{
						new TextCell { Text = "Speed Page for Minigame", Command = new Command(() => { Navigation.PushAsync(new SpeedPage()); }) },
						new TextCell { Text = "Strength Page for Minigame", Command = new Command(() => { Navigation.PushAsync(new StrengthPage()); }) },
						new TextCell { Text = "Agility/Coordination Demo", Command = new Command(() => { Navigation.PushAsync(new AgilityCoordinationDemo()); }) },
						new TextCell { Text = "Reaction Time", Command = new Command(() => { Navigation.PushAsync(new ReactionTimePage()); }) },
					},

					new TableSection("Controls")
					{
						new TextCell { Text = "EquipButton", Command = new Command(() => { Navigation.PushAsync(new EquipButtonPage()); }) },
						new TextCell { Text = "NumberPicker", Command = new Command(() => { Navigation.PushAsync(new ContentPage { Content = new NumberPickerView(), BackgroundColor = Color.FromHex("#137CC5") }); }) },
						new TextCell { Text = "NewPlayerProgressBar", Command = new Command(() => { Navigation.PushAsync(new NewPlayerProgressBarPage()); }) },
						new TextCell { Text = "Animations", Command = new Command(() => { Navigation.PushAsync(new AnimationsPage()); }) },
						new TextCell { Text = "Spinner", Command = new Command(() => { Navigation.PushAsync(new SpinnerPage()); }) },
						new TextCell { Text = "Animated progress bar and images", Command = new Command(() => { Navigation.PushAsync(new ProgressBarPage()); }) },
						new TextCell { Text = "ItemsView", Command = new Command(() => { Navigation.PushAsync(new ItemsViewPage()); }) },
						new TextCell { Text = "Entry", Command = new Command(() => { Navigation.PushAsync(new EntryPage()); }) },
						new TextCell { Text = "Expander", Command = new Command(() => { Navigation.PushAsync(new ExpanderViewPage()); }) },
						new TextCell { Text = "Particles", Command = new Command(() => { Navigation.PushAsync(new ParticleTestPage()); }) },
						new TextCell { Text = "IndexConverter", Command = new Command(() => { Navigation.PushAsync(new ListViewConverterPage()); }) },
						new TextCell { Text = "Buttons & Borders", Command = new Command(() => { Navigation.PushAsync(new BordersPage()); }) },
						new TextCell { Text = "StatLabel", Command = new Command(() => { Navigation.PushAsync(new StatLabelPage()); }) },
						new TextCell { Text = "BonusLabelView", Command = new Command(() => { Navigation.PushAsync(new BonusLabelPage()); }) },
						new TextCell { Text = "CellBounds", Command = new Command(() => { Navigation.PushAsync(new ViewCellBounding()); }) },
						new TextCell { Text = "DottedLine", Command = new Command(() => { Navigation.PushAsync(new DottedLinePage()); }) },
						new TextCell { Text = "TutorialArrow", Command = new Command(() => { Navigation.PushAsync(new TutorialArrowPage()); }) },
						new TextCell { Text = "VideoPlayer", Command = new Command(() => { Navigation.PushAsync(new SampleVideoPlayer()); }) },
                        new TextCell { Text = "Native Chat", Command = new Command(() => { Navigation.PushAsync(new NativeChatPage()); }) },
						new TextCell { Text = "ZoomableScrollView", Command = new Command(() => { Navigation.PushAsync(new ZoomScrollViewPage()); }) },
					}
				}
			};
		}
	}
}
