using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A tab host: it shows one view at a time, and a view named by ContentType is created the
	/// first time it is asked for and shown again afterwards.
	/// </summary>
	public class LazyContentView : ContentView
	{
		private readonly Dictionary<Type, View> _views = new Dictionary<Type, View>();

		public Type ContentType
		{
			get => Content?.GetType();
			set
			{
				if (!_views.TryGetValue(value, out var view))
					_views[value] = view = (View)Activator.CreateInstance(value);
				SetContent(view);
			}
		}

		public void SetContent(View view)
		{
			if (Content != view)
				Content = view;
		}
	}
}
