/*
 * Measures how long ago a UTC timestamp was and turns it into one translated label in a single
 * unit: years, months, days, hours or minutes. GetFormattedElapsedTimeLabel calls GetElapsedTime,
 * picks the largest unit whose count is at least one, and passes that unit name and count to the
 * translation provider under the UIFormatDateTimeElapsed format.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using System;

namespace CalreVik.Front.BLL.Tools
{
    public class DateTimeFormattingTools
    {
        private readonly IUITranslationProvider _translationProvider;

        public DateTimeFormattingTools(IUITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        public TimeSpan? GetElapsedTime(DateTime? dateOperation)
        {
            if (!dateOperation.HasValue)
            {
                return null;
            }

            // The subtraction uses UtcNow, so the input is expected in UTC. A local time shifts
            // the result by the zone offset.
            TimeSpan elapsedTime = DateTime.UtcNow.Subtract(dateOperation.Value);
            return elapsedTime;
        }

        public string GetFormattedElapsedTimeLabel(DateTime? dateOperation)
        {
            // A null date returns this empty string.
            string displayLabelFormatted = string.Empty;
            TimeSpan? elapsedTime = GetElapsedTime(dateOperation);
            if (!elapsedTime.HasValue)
            {
                return displayLabelFormatted;
            }

            var elapsed = elapsedTime.Value;

            if (elapsed.Days > 0)
            {
                // 365 days in year, 30.42 days in month rounded to 30.4
                int nbYears = elapsed.Days / 365;
                // For 400 days, nbYears is 1 and the label uses years. For 100 days, nbYears is 0
                // and nbMonths is 3.29, floored to 3 months. For 20 days, nbMonths is 0.66, so the
                // label uses 20 days.
                double nbMonths = elapsed.Days / 30.4;
                if (nbYears >= 1)
                {
                    displayLabelFormatted = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "years", nbYears);
                }
                else if (nbMonths >= 1 && nbYears == 0)
                {
                    displayLabelFormatted = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "months", Math.Floor(nbMonths));
                }
                else
                {
                    displayLabelFormatted = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "days", elapsed.Days);
                }
            }
            else if (elapsed.Hours > 0 && elapsed.Days == 0)
            {
                // This case covers spans under one day, for example 5 h 40 min gives 5 hours.
                displayLabelFormatted = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "hours", elapsed.Hours);
            }
            else if (elapsed.Hours == 0)
            {
                // Spans under one hour report whole minutes, so anything under a minute shows 0
                // minutes.
                displayLabelFormatted = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "minutes", elapsed.Minutes);
            }

            return displayLabelFormatted;
        }
    }
}
