using System;

using Xamarin.Forms;

namespace WelneRel.Forms.Xaml {
    public class BizTeamConverter :Converter {

        #region IValueConverter functions 
        /// <summary>
        /// Gets the image source for a trainer based on the bizteam id, if no image is found, it uses a default trainer image
        /// </summary>
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            // Set before the base conversion runs; a parameter that is not a string leaves Tag
            // null.
            Tag = parameter as string;
            var result = base.Convert(
                value,
                targetType,
                parameter,
                culture) as ImageSource; // img file or null
            // Any base result that is not an ImageSource, including null, falls back to the
            // default picture.
            return result ?? ImageSource.FromFile("EmptyTrainer.png");
        }
        #endregion

    }
}
