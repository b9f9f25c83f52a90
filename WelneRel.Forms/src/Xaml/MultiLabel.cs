/*
 * Keeps a label's Text equal to its five Value properties concatenated, rebuilt from all five
 * whenever any one of them changes.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A label whose text is Value1 to Value5 joined, so each part can have its own binding.
	/// </summary>
	public class MultiLabel : Label
	{
		public static readonly BindableProperty Value1Property = Create(nameof(Value1));
		public static readonly BindableProperty Value2Property = Create(nameof(Value2));
		public static readonly BindableProperty Value3Property = Create(nameof(Value3));
		public static readonly BindableProperty Value4Property = Create(nameof(Value4));
		public static readonly BindableProperty Value5Property = Create(nameof(Value5));

		public string Value1 { get { return (string)GetValue(Value1Property); } set { SetValue(Value1Property, value); } }
		public string Value2 { get { return (string)GetValue(Value2Property); } set { SetValue(Value2Property, value); } }
		public string Value3 { get { return (string)GetValue(Value3Property); } set { SetValue(Value3Property, value); } }
		public string Value4 { get { return (string)GetValue(Value4Property); } set { SetValue(Value4Property, value); } }
		public string Value5 { get { return (string)GetValue(Value5Property); } set { SetValue(Value5Property, value); } }

		/// <summary>
		/// Builds each Value property with the same change callback; string.Concat treats null
		/// parts as empty, so Value1 "Lv " and Value2 "12" with the rest unset give "Lv 12".
		/// </summary>
		private static BindableProperty Create(string name)
		{
			// Text set directly is overwritten the next time any Value changes, since the callback
			// rebuilds it from the five parts.
			return BindableProperty.Create(name, typeof(string), typeof(MultiLabel), null,
				propertyChanged: (b, o, n) => ((MultiLabel)b).Text = string.Concat(((MultiLabel)b).Value1, ((MultiLabel)b).Value2, ((MultiLabel)b).Value3, ((MultiLabel)b).Value4, ((MultiLabel)b).Value5));
		}
	}
}
