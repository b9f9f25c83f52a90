namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Holds the filtered or sorted children an ElementExtension gives, so a binding path of
	/// "Elements" reaches them just as it reaches an element's own children.
	/// </summary>
	public class FilteredElements<T>
	{
		public FilteredElements(T elements)
		{
			Elements = elements;
		}

		public T Elements { get; }
	}
}
