/*
 * Formats how long ago something happened as a localized phrase. A string parsed as a TimeSpan, a
 * TimeSpan, or a DateTime measured against the game's current time is passed to Format. Anything
 * else, including an unparsable string, gives N/A.
 */
using System;
using System.Globalization;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Xaml
{
    public class TimeAgoConverter : Converter
    {
        #region Fields

        /// <summary>
        /// These are localization keys, passed through Localize when formatting.
        /// </summary>
        private string DAYSAGO = "DaysAgo";
        private string DAYAGO = "DayAgo";
        private string HOURSAGO = "HoursAgo";
        private string HOURAGO = "HourAgo";
        private string MINUTESAGO = "MinutesAgo";
        private string MINUTEAGO = "MinuteAgo";
        private string JUSTNOW = "JustNow";
        private string NEVER = "Never";

        #endregion

        #region IValueConverter implementation

        public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            value = ConvertValue(value);
            if (value is String)
            {
                var date = value as String;
                TimeSpan timeAgo;
                if (!string.IsNullOrEmpty(date) && TimeSpan.TryParse(date, out timeAgo))
                {
                    return Format(timeAgo);
                }
            }
            else if (value is TimeSpan)
            {
                return Format((TimeSpan)value);
            }
            else if (value is DateTime)
            {
                // Elapsed time is the game's Time minus the given date, not the device clock.
                var gameVM = ServiceContainer.Resolve<GameViewModel>();
                return Format(gameVM.Time.Subtract((DateTime)value));
            }

            return "N/A";
        }
        #endregion

        #region Private Methods
        private string Format(TimeSpan time)
        {
            // Uses only the largest non-zero component: 1 day 5 hours gives 1 plus the DayAgo
            // text, and 45 minutes gives 45 plus the MinutesAgo text. Spans above 736290 days give
            // Never. Spans under a minute, and negative spans, whose components are never
            // positive, give JustNow.
            if(time.Days > 736290)
            {
                return NEVER.Localize();
            }
            else if (time.Days > 0)
            {
                return time.Days == 1 ? time.Days + " " + DAYAGO.Localize() : time.Days + " " + DAYSAGO.Localize();
            }
            else if (time.Hours > 0)
            {
                return time.Hours == 1 ? time.Hours + " " + HOURAGO.Localize() : time.Hours + " " + HOURSAGO.Localize();
            }
            else if (time.Minutes > 0)
            {
                return time.Minutes == 1 ? time.Minutes + " " + MINUTEAGO.Localize() : time.Minutes + " " + MINUTESAGO.Localize();
            }

            return JUSTNOW.Localize();
        }
        #endregion
    }
}
