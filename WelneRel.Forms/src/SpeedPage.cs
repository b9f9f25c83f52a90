/*
 * Runs a timed tapping game on a page with two bars, a result label and a Run button. Each tap
 * goes through OnRun. When no round is running, Start resets the bars and stopwatch and starts a
 * one-second timer. Finish ends the round, either from the last tap or from the timer reaching
 * zero. _running and _round are shared between the taps and the timer callbacks.
 */
using System;
using System.Diagnostics;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using Image = WelneRel.Forms.Xaml.Image;
using ProgressBar = WelneRel.Forms.Xaml.ProgressBar;

namespace WelneRel.Forms
{
	/// <summary>
	/// Speed mini game: tap Run 20 times before the 10 seconds on the top bar run out. The first tap
	/// starts the clock; a tap after the end starts again.
	/// </summary>
	public class SpeedPage : ContentPage
	{
		const int Steps = 20;
		const int Seconds = 10;

		/// <summary>
		/// _time counts down from Seconds and _distance counts taps up to Steps.
		/// </summary>
		readonly ProgressBar _time = Bar(Seconds);
		readonly ProgressBar _distance = Bar(Steps);
		readonly Label _result = new Label { TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center };
		readonly Stopwatch _watch = new Stopwatch();
		/// <summary>
		/// Numbers each started round, so a timer left from an earlier round can tell it is stale.
		/// </summary>
		int _round;
		bool _running;

		public SpeedPage()
		{
			Title = "Speed";
			_time.Value = Seconds;

			var run = new Xaml.Button { Text = "Run", StartColor = Resource("CollectButtonStart"), EndColor = Resource("CollectButtonEnd"), Angle = 240, BorderRadius = 6.Scale(), HeightRequest = 66.Scale(), WidthRequest = 100.Scale(), HorizontalOptions = LayoutOptions.Center };
			run.Clicked += OnRun;

			Content = new Border
			{
				StartColor = Resource("PracticeStartColor"),
				EndColor = Resource("PracticeEndColor"),
				Angle = -55,
				Children = { new StackLayout { Spacing = 20.Scale(), Children = { _time, new Image { Source = "Speed", HeightRequest = 200.Scale() }, _distance, _result, run } } }
			};
		}

		void OnRun(object sender, EventArgs e)
		{
			if (!_running)
				Start();

			// The tap that starts a round also counts, so distance goes from 0 to 1 on it.
			_distance.Value++;
			// The 20th tap ends the round; an elapsed 4.27 s shows "Done in 4.3 s!".
			if (_distance.Value >= Steps)
				Finish($"Done in {_watch.Elapsed.TotalSeconds:0.0} s!");
		}

		void Start()
		{
			_running = true;
			_distance.Value = 0;
			_time.Value = Seconds;
			_result.Text = null;
			_watch.Restart();

			// Each tick takes a second off the bar; the timer of an ended round stops.
			var round = ++_round;
			Device.StartTimer(TimeSpan.FromSeconds(1), () =>
			{
				// If a round ended and a new one started within a second, the old timer sees a
				// changed _round and stops, so only one timer counts down each round.
				if (round != _round || !_running)
					return false;
				_time.Value--;
				if (_time.Value <= 0)
					Finish("Too slow!");
				// Returning false after Finish stops the timer.
				return _running;
			});
		}

		void Finish(string result)
		{
			_running = false;
			_watch.Stop();
			_result.Text = result;
		}

		/// <summary>
		/// Both bars share one style and differ only in their maximum.
		/// </summary>
		static ProgressBar Bar(int maximum)
		{
			return new ProgressBar { Maximum = maximum, HeightRequest = 24.Scale(), HasVerticalGradient = true, BarColor = Resource("GreenGradient"), EndBarColor = Resource("YellowGradient"), BackgroundColor = Resource("Opacity40") };
		}

		static Color Resource(string key)
		{
			return (Color)Application.Current.Resources[key];
		}
	}
}
