using System;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using Image = WelneRel.Forms.Xaml.Image;
using ProgressBar = WelneRel.Forms.Xaml.ProgressBar;

namespace WelneRel.Forms
{
	/// <summary>
	/// Strength mini game: each tap on Lift raises the weight, which sinks back while it is off the
	/// floor; raised to the top, it is lifted. A tap after that starts again.
	/// </summary>
	public class StrengthPage : ContentPage
	{
		const double Top = 100;
		const double LiftStep = 10;
		/// <summary>The sink per tick, ten ticks a second.</summary>
		const double SinkStep = 2;

		readonly ProgressBar _height = new ProgressBar { Maximum = Top, HeightRequest = 24.Scale(), HasVerticalGradient = true, BarColor = Resource("GreenGradient"), EndBarColor = Resource("YellowGradient"), BackgroundColor = Resource("Opacity40") };
		readonly Image _weight = new Image { Source = "Strength", HeightRequest = 100.Scale(), VerticalOptions = LayoutOptions.End };
		readonly Label _result = new Label { TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center };
		bool _lifted;
		bool _sinking;

		public StrengthPage()
		{
			Title = "Strength";

			var lift = new Xaml.Button { Text = "Lift", StartColor = Resource("CollectButtonStart"), EndColor = Resource("CollectButtonEnd"), Angle = 240, BorderRadius = 6.Scale(), HeightRequest = 66.Scale(), WidthRequest = 100.Scale(), HorizontalOptions = LayoutOptions.Center };
			lift.Clicked += OnLift;

			Content = new Border
			{
				StartColor = Resource("PracticeStartColor"),
				EndColor = Resource("PracticeEndColor"),
				Angle = -55,
				Children = { new StackLayout { Spacing = 20.Scale(), Children = { _height, new ContentView { HeightRequest = (Top + 100).Scale(), Content = _weight }, _result, lift } } }
			};
		}

		void OnLift(object sender, EventArgs e)
		{
			if (_lifted)
			{
				_lifted = false;
				_result.Text = null;
				SetHeight(0);
			}

			SetHeight(_height.Value + LiftStep);
			if (_height.Value >= Top)
			{
				_lifted = true;
				_result.Text = "Lifted!";
			}
			else if (!_sinking)
			{
				_sinking = true;
				Device.StartTimer(TimeSpan.FromMilliseconds(100), Sink);
			}
		}

		/// <summary>
		/// One tick: the weight sinks until it is lifted or back on the floor.
		/// </summary>
		bool Sink()
		{
			if (!_lifted)
				SetHeight(Math.Max(0, _height.Value - SinkStep));
			_sinking = !_lifted && _height.Value > 0;
			return _sinking;
		}

		void SetHeight(double height)
		{
			_height.Value = Math.Min(Top, height);
			_weight.TranslationY = -_height.Value.Scale();
		}

		static Color Resource(string key)
		{
			return (Color)Application.Current.Resources[key];
		}
	}
}
