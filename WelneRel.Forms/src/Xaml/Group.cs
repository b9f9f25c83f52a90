using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// One group of a grouped list: its items under the header Key.
	/// </summary>
	public class Group<TKey, TItem> : ObservableCollection<TItem>
	{
		public Group(TKey key, IEnumerable<TItem> items) : base(items)
		{
			Key = key;
		}

		public TKey Key { get; }
	}
}
