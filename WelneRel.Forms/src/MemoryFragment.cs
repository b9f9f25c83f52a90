using System;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// The memory test: each Reload replaces this fragment by a new one, which then tells whether
	/// the one it replaced was collected, and how much managed memory is in use.
	/// </summary>
	public class MemoryFragment : MaskedContentView
	{
		static WeakReference _previous;

		readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();
		readonly Label _released = new Label { TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center };
		readonly Label _memory = new Label { TextColor = Color.White, HorizontalTextAlignment = TextAlignment.Center };

		public MemoryFragment()
		{
			var reload = new Xamarin.Forms.Button { Text = "Reload" };
			reload.Clicked += (sender, e) => _navigation.SetRootFragment<MemoryFragment>();
			var back = new Xamarin.Forms.Button { Text = "< Demos" };
			back.Clicked += (sender, e) => _navigation.NavigateToDemo();

			Content = new StackLayout { Padding = 20, VerticalOptions = LayoutOptions.Center, Children = { _released, _memory, reload, back } };

			// Checked once the tap that replaced the previous fragment has returned, as nothing
			// should then hold it.
			var previous = _previous;
			_previous = new WeakReference(this);
			Device.BeginInvokeOnMainThread(() => Check(previous));
		}

		void Check(WeakReference previous)
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();

			_released.Text = previous == null ? "First fragment" : previous.IsAlive ? "Previous fragment leaked" : "Previous fragment released";
			_memory.Text = $"Managed memory: {GC.GetTotalMemory(false) / 1024} KB";
		}
	}
}
