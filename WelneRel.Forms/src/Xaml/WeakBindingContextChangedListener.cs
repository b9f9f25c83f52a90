using System;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Forwards BindingContextChanged of a view to a handler held weakly, so the view does not keep
	/// the handler's owner alive; the owner must keep the handler itself. Once the handler is
	/// collected the listener unsubscribes.
	/// </summary>
	public class WeakBindingContextChangedListener
	{
		private readonly WeakReference<EventHandler> _handler;

		private WeakBindingContextChangedListener(EventHandler handler)
		{
			_handler = new WeakReference<EventHandler>(handler);
		}

		public static WeakBindingContextChangedListener Create(BindableObject source, EventHandler handler)
		{
			var listener = new WeakBindingContextChangedListener(handler);
			source.BindingContextChanged += listener.OnBindingContextChanged;
			return listener;
		}

		private void OnBindingContextChanged(object sender, EventArgs e)
		{
			if (_handler.TryGetTarget(out var handler))
				handler(sender, e);
			else
				((BindableObject)sender).BindingContextChanged -= OnBindingContextChanged;
		}
	}
}
