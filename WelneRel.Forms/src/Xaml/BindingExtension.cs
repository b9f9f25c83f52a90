using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Base of the binding markup extensions. Xamarin's own BindingExtension is sealed, so the
	/// shared binding settings live here and each subclass builds its binding; used itself
	/// ({welnerel:Binding Path}) it binds Path of the binding context.
	/// </summary>
	[ContentProperty(nameof(Path))]
	public class BindingExtension : IMarkupExtension<BindingBase>, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public string Path { get; set; }
		public BindingMode Mode { get; set; } = BindingMode.Default;
		public IValueConverter Converter { get; set; }
		public object ConverterParameter { get; set; }
		public string StringFormat { get; set; }
		public bool ToUpper { get; set; }
		public bool ToLower { get; set; }
		public bool Localize { get; set; } = true;
		public string Tag { get; set; }

		public virtual BindingBase ProvideValue(IServiceProvider serviceProvider)
		{
			return new Binding(Path ?? ".", Mode, Converter, ConverterParameter, StringFormat);
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return ProvideValue(serviceProvider);
		}

		protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
