/*
 * Code-behind for a XAML-defined Border; its constructor only loads the markup.
 */
using WelneRel.Core;
using WelneRel.Forms.Xaml;


namespace WelneRel.Forms.Views
{
   public partial class GearFlipItemView : Border
   {
      public GearFlipItemView()
      {
         InitializeComponent();
      }
   }
}
