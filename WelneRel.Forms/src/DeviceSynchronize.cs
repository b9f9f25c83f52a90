using System;
using WelneRel.Core.Models;
using Xamarin.Forms;

namespace WelneRel.Forms
{
	/// <summary>
	/// Runs the engine's UI work on the Xamarin.Forms main thread.
	/// </summary>
	public class DeviceSynchronize : ISynchronize
	{
		public bool IsInvokeRequired => Device.IsInvokeRequired;

		public void BeginInvokeOnMainThread(Action action)
		{
			Device.BeginInvokeOnMainThread(action);
		}
	}
}
