using WelneRel.Core;

namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Types of fonts supported
    /// </summary>
    public enum FontType { Regular, Light, LatoItalic, Italic, Bold, Black };
}
