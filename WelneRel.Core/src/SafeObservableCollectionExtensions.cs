namespace WelneRel.Core
{
    public static class SafeObservableCollectionExtensions
    {
        /// <summary>
        /// Announces the item as replaced by itself, so lists showing it build its row again. An
        /// item not in the collection is ignored.
        /// </summary>
        public static void RefreshItem<T>(this SafeObservableCollection<T> items, T item)
        {
            var index = items.IndexOf(item);
            if (index >= 0)
                items[index] = item;
        }
    }
}
