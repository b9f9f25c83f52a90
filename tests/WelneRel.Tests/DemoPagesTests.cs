using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using WelneRel.Core;
using WelneRel.Forms;
using WelneRel.Forms.Views;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xunit;

namespace WelneRel.Tests
{
	/// <summary>
	/// The demo menu of a dev build: LoginPage's DEMOS opens DemoStartPage, whose entries
	/// open the demo pages; and the demo pages whose controls do something of their own.
	/// </summary>
	public class DemoPagesTests
	{
		/// <summary>
		/// A dev build's start: the login page shows DEMOS, which logs in and opens the demo menu.
		/// </summary>
		static FormsHost OnDemos()
		{
			var host = new FormsHost(ServerEnvironment.Development);
			host.RunUntil(() => host.Page is LoginPage);
			host.Tap("DEMOS");
			host.RunUntil(() => Shown(host) is DemoStartPage);
			return host;
		}

		/// <summary>
		/// The page on top of the demo menu's navigation stack, else the main page.
		/// </summary>
		static Page Shown(FormsHost host) =>
			host.Invoke(() => Application.Current.MainPage is NavigationPage navigation ? navigation.CurrentPage : Application.Current.MainPage);

		/// <summary>
		/// Taps the menu's entry and waits for the page it opens.
		/// </summary>
		static T Open<T>(FormsHost host, string entry) where T : Page => (T)Open(host, entry, typeof(T));

		static Page Open(FormsHost host, string entry, Type page)
		{
			host.Tap(entry);
			host.RunUntil(() => Shown(host).GetType() == page);
			return Shown(host);
		}

		static void Back(FormsHost host)
		{
			host.Invoke(() => Application.Current.MainPage.SendBackButtonPressed());
			host.RunUntil(() => Shown(host) is DemoStartPage);
		}

		static List<T> Find<T>(FormsHost host) => host.Invoke(() => FormsHost.Descendants(Shown(host)).OfType<T>().ToList());

		[Fact]
		public void DemosOpensTheMenuWhoseEntriesOpenTheirPages()
		{
			using var host = OnDemos();
			var entries = new Dictionary<string, Type>
			{
				["Check Android Crash"] = typeof(AndroidCrashPage),
				["Beacon for health system"] = typeof(BeaconPage),
				["Speed Page for Minigame"] = typeof(SpeedPage),
				["Strength Page for Minigame"] = typeof(StrengthPage),
				["Agility/Coordination Demo"] = typeof(AgilityCoordinationDemo),
				["Reaction Time"] = typeof(ReactionTimePage),
				["EquipButton"] = typeof(EquipButtonPage),
				["NumberPicker"] = typeof(ContentPage),
				["NewPlayerProgressBar"] = typeof(NewPlayerProgressBarPage),
				["Animations"] = typeof(AnimationsPage),
				["Spinner"] = typeof(SpinnerPage),
				["Animated progress bar and images"] = typeof(ProgressBarPage),
				["ItemsView"] = typeof(ItemsViewPage),
				["Entry"] = typeof(EntryPage),
				["Expander"] = typeof(ExpanderViewPage),
				["Particles"] = typeof(ParticleTestPage),
				["IndexConverter"] = typeof(ListViewConverterPage),
				["Buttons & Borders"] = typeof(BordersPage),
				["StatLabel"] = typeof(StatLabelPage),
				["BonusLabelView"] = typeof(BonusLabelPage),
				["CellBounds"] = typeof(ViewCellBounding),
				["DottedLine"] = typeof(DottedLinePage),
				["TutorialArrow"] = typeof(TutorialArrowPage),
				["VideoPlayer"] = typeof(SampleVideoPlayer),
				["Native Chat"] = typeof(NativeChatPage),
				["ZoomableScrollView"] = typeof(ZoomScrollViewPage),
			};
			foreach (var entry in entries)
			{
				Open(host, entry.Key, entry.Value);
				// The bonus labels spring in after their delays (up to 3 s); that runs out here.
				if (entry.Value == typeof(BonusLabelPage))
					host.RunUntil(() => Find<BonusLabelView>(host).SelectMany(FormsHost.Descendants).OfType<Label>().All(letter => letter.Opacity == 1));
				Back(host);
			}

			// The memory test shows its own game page; the menu's Back leads to the login page.
			Open<MemoryPage>(host, "Check Memory Leak");
			Assert.IsType<MemoryFragment>(host.Fragment);
			host.Tap("< Demos");
			host.RunUntil(() => Shown(host) is DemoStartPage);
			Open<LoginPage>(host, "< Back");
		}

		[Fact]
		public void ReactionTimeBrightensTheImageOnAHitInTheMiddleAndDimsItOnAMiss()
		{
			using var host = OnDemos();
			var page = Open<ReactionTimePage>(host, "Reaction Time");
			var marker = host.Invoke(() => (View)page.FindByName("_hitMarker"));
			var image = host.Invoke(() => (View)page.FindByName("_reactionImage"));
			var middle = host.Invoke(() => (Application.Current.MainPage.Width + marker.WidthRequest) / 2);

			// The click comes as the press springs back, 100 ms later, when the marker has swept a
			// tenth of its way on: the finger goes down just before the middle.
			host.RunUntil(() => Math.Abs(marker.TranslationX + 40 - middle) < 8);
			host.Tap("React");
			Assert.Equal(0.4, host.Invoke(() => image.Opacity), 3);
			host.RunUntil(() => marker.TranslationX > middle + 80);
			host.Tap("React");
			Assert.Equal(0.3, host.Invoke(() => image.Opacity), 3);
		}

		[Fact]
		public void DottedLineDrawsDashesInItsLeftColourAcrossItsMiddle()
		{
			using var host = OnDemos();
			Open<DottedLinePage>(host, "DottedLine");
			var lines = Find<DottedLine>(host);
			Assert.Equal(3, lines.Count);
			host.Invoke(() =>
			{
				foreach (var line in lines)
				{
					// The canvas paints at the size the screen's layout gives it.
					var dots = FormsHost.Descendants(line).OfType<SKCanvasView>().Single().Snapshot;
					// Dashes of 3 after a gap of 1: x = 2 lies on the first dash, x = 5 after it.
					Assert.Equal(line.LeftColor.ToSKColor(), dots.GetPixel(2, dots.Height / 2));
					Assert.Equal(0, dots.GetPixel(5, dots.Height / 2).Alpha);
					Assert.Equal(0, dots.GetPixel(2, 0).Alpha);
				}
			});
		}

		[Fact]
		public void SpeedIsDoneWithTwentyRunsWithinItsTime()
		{
			using var host = OnDemos();
			Open<SpeedPage>(host, "Speed Page for Minigame");
			for (var i = 0; i < 19; i++)
				host.Tap("Run");
			Assert.DoesNotContain("Done", host.Describe());
			host.Tap("Run");
			Assert.Contains("label: Done in", host.Describe());
		}

		[Fact]
		public void StrengthLiftsTheWeightOnlyOnceTheTapsOutpaceItsSinking()
		{
			using var host = OnDemos();
			Open<StrengthPage>(host, "Strength Page for Minigame");
			var taps = 0;
			while (!host.Describe().Contains("Lifted!") && taps < 50)
			{
				host.Tap("Lift");
				taps++;
			}

			Assert.Contains("label: Lifted!", host.Describe());
			// Ten lifts reach the top when nothing sinks.
			Assert.True(taps > 10, $"Lifted after {taps} taps.");
		}

		[Fact]
		public void AgilityItemDroppedOnItsTargetIsMatched()
		{
			using var host = OnDemos();
			var page = Open<AgilityCoordinationDemo>(host, "Agility/Coordination Demo");
			var items = Find<DraggableContentView>(host);
			var target = host.Invoke(() => (View)page.FindByName("_agility"));

			// The finger drags the first item (an agility one) onto the agility target.
			host.Invoke(() =>
			{
				items[0].SendTouchesBegan();
				items[0].TranslationX = target.TranslationX;
				items[0].TranslationY = target.TranslationY;
				items[0].SendTouchEnded();
			});
			host.RunUntil(() => !items[0].IsVisible);
			Assert.Equal(5, host.Invoke(() => items.Count(i => i.IsVisible)));
		}

		[Fact]
		public void MemoryTestReleasesTheFragmentItReloads()
		{
			using var host = OnDemos();
			Open<MemoryPage>(host, "Check Memory Leak");
			host.Tap("Reload");
			host.RunUntil(() => host.Describe().Contains("label: Previous fragment"));
			Assert.Contains("label: Previous fragment released", host.Describe());
		}

		[Fact]
		public void ExpanderOpensAndClosesItsContentFromItsHeader()
		{
			using var host = OnDemos();
			Open<ExpanderViewPage>(host, "Expander");
			Assert.DoesNotContain("Test Label 1", host.Describe());
			// "Title" names the expander first, then its header button.
			host.Tap("Title #2");
			Assert.Contains("label: Test Label 3", host.Describe());
			host.Tap("Title #2");
			Assert.DoesNotContain("Test Label 1", host.Describe());
		}

		[Fact]
		public void StatLabelShowsItsFirstValueAtOnceAndCountsToTheNext()
		{
			using var host = OnDemos();
			Open<StatLabelPage>(host, "StatLabel");
			var stat = Find<StatLabel>(host).Single();
			host.Tap("+100");
			Assert.Equal("100", host.Invoke(() => stat.Text));
			host.Tap("+100");
			Assert.InRange(host.Invoke(() => int.Parse(stat.Text)), 101, 199);
			host.RunUntil(() => stat.Text == "200");
		}

		[Fact]
		public void AndroidCrashPageCrashesTheApp()
		{
			using var host = OnDemos();
			Open<AndroidCrashPage>(host, "Check Android Crash");
			var crash = Assert.Throws<InvalidOperationException>(() => host.Tap("Crash"));
			Assert.Equal("Crash test from the demo menu.", crash.Message);
		}

		[Fact]
		public void SpinnerPageSpinsItsSpinnerAndChangesItsBackground()
		{
			using var host = OnDemos();
			var page = Open<SpinnerPage>(host, "Spinner");
			Assert.True(host.Invoke(() => ((View)page.FindByName("_circleSpinnerView")).AnimationIsRunning("spinner_animation")));
			host.Tap("Change background");
			Assert.NotEqual(Color.White, host.Invoke(() => page.BackgroundColor));
		}

		[Fact]
		public void IndexConverterNumbersTheRows()
		{
			using var host = OnDemos();
			Open<ListViewConverterPage>(host, "IndexConverter");
			var screen = host.Describe();
			Assert.Contains("row: 1 Alice", screen);
			Assert.Contains("row: 4 Dave", screen);
		}

		[Fact]
		public void ConfettiBurstsOutDownwardsAndFades()
		{
			using var host = OnDemos();
			Open<ParticleTestPage>(host, "Particles");
			var particles = Find<ParticleView>(host).Single();
			host.Tap("Confetti");
			Assert.Equal(12, host.Invoke(() => particles.Children.Count(p => p.TranslationY > 0)));
			host.RunUntil(() => particles.Children.Count == 0);
		}
	}
}
