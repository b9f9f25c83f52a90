using System;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Content the finger can drag: the platform moves it (TranslationX/Y) and reports the touch
	/// through SendTouchesBegan and SendTouchEnded.
	/// </summary>
	public class DraggableContentView : ContentView
	{
		public event EventHandler TouchesBegan;
		public event EventHandler TouchEnded;

		public void SendTouchesBegan()
		{
			TouchesBegan?.Invoke(this, EventArgs.Empty);
		}

		public void SendTouchEnded()
		{
			TouchEnded?.Invoke(this, EventArgs.Empty);
		}
	}
}
