/*
 * Adds up the layout offsets and translations of a view and of every View ancestor. The walk stops
 * at the first parent that is not a View, such as a page.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    public static class ViewExtension
    {
        public static Point GetAbsolutePosition(this View view)
        {
            List<View> viewTree = new List<View>();

            BuildViewTree(view, viewTree);

            double x = 0;
            double y = 0;

            foreach (var v in viewTree)
            {
                // For example, X 10 inside a layout at X 20 shifted by 5 gives 35.
                x += v.X + v.TranslationX;
                y += v.Y + v.TranslationY;
            }

            return new Point(x, y);
        }

        private static void BuildViewTree(View childView, List<View> viewTree)
        {
            viewTree.Add(childView);
            var parent = childView.Parent as View;
            if (parent != null)
            {
                BuildViewTree(parent, viewTree);
            }

        }
    }
}
