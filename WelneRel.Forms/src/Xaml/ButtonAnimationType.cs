using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Define the supported button animation types
    /// </summary>
    public enum ButtonAnimationType { None, Select, Delete, Focus }
} // WelneRel.Forms.Xaml
