using System.ComponentModel;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Forwards PropertyChanged of a source to a handler held weakly, so the source does not keep
	/// the handler's owner alive; the owner must keep the handler itself. Once the handler is
	/// collected the listener unsubscribes.
	/// </summary>
	public class WeakPropertyChangedListener
	{
		private readonly System.WeakReference<PropertyChangedEventHandler> _handler;

		private WeakPropertyChangedListener(PropertyChangedEventHandler handler)
		{
			_handler = new System.WeakReference<PropertyChangedEventHandler>(handler);
		}

		public static WeakPropertyChangedListener Create(INotifyPropertyChanged source, PropertyChangedEventHandler handler)
		{
			var listener = new WeakPropertyChangedListener(handler);
			source.PropertyChanged += listener.OnPropertyChanged;
			return listener;
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (_handler.TryGetTarget(out var handler))
				handler(sender, e);
			else
				((INotifyPropertyChanged)sender).PropertyChanged -= OnPropertyChanged;
		}
	}
}
