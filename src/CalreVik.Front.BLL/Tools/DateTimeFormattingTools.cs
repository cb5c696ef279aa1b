/*
 * Turns the time elapsed since an operation date into a translated label for a count of years,
 * months, days, hours or minutes. GetElapsedTime measures against DateTime.UtcNow.
 * GetFormattedElapsedTimeLabel picks the largest unit that applies and passes its count to the
 * translation provider under UIFormatDateTimeElapsed.
 */
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using System;

namespace CalreVik.Front.BLL.Tools
{
    public class DateTimeFormattingTools
    {

        #region Constructors

        public DateTimeFormattingTools(IUITranslationProvider translationProvider)
        {
            _translationProvider = translationProvider;
        }

        #endregion

        #region Injections

        /// <summary>
        /// Gets the translation provider.
        /// </summary>
        private readonly IUITranslationProvider _translationProvider;

        #endregion 

        /// <summary>
        /// Gets the time elapsed since the given operation date.
        /// </summary>
        public TimeSpan? GetElapsedTime(DateTime? dateOperation)
        {
            if (dateOperation == null)
            {
                return null;
            }
            else
            {
                // The subtraction ignores the Kind of dateOperation, so the result matches real
                // elapsed time only when the date is in UTC.
                TimeSpan elapsedTime = DateTime.UtcNow.Subtract((DateTime)dateOperation);

                return elapsedTime;
            }
        }

        public string GetFormattedElapsedTimeLabel(DateTime? dateOperation)
        {
            string formattedElapsedTimeLabel = string.Empty;
            TimeSpan? elapsedTime = GetElapsedTime(dateOperation);
            if (elapsedTime != null)
            {
                if (elapsedTime.Value.Days > 0)
                {
                    // Years are counted as 365 days with integer division, and months as 30.4
                    // days. For example, 400 days gives 1 year. 45 days gives 0 years and 1.48
                    // months, floored to 1. 20 days gives 0.66 months, so the days label shows 20.
                    int years = elapsedTime.Value.Days / 365;
                    double months = elapsedTime.Value.Days / 30.4;

                    if (years >= 1)
                    {
                        formattedElapsedTimeLabel = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "years", years);
                    }
                    else if (months >= 1 && years == 0)
                    {
                        formattedElapsedTimeLabel = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "months", Math.Floor(months));
                    }
                    else
                    {
                        formattedElapsedTimeLabel = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "days", elapsedTime.Value.Days);
                    }
                }
                else if (elapsedTime.Value.Hours > 0 && elapsedTime.Value.Days == 0)
                {
                    formattedElapsedTimeLabel = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "hours", elapsedTime.Value.Hours);
                }
                else if (elapsedTime.Value.Hours == 0)
                {
                    // This branch is reached for anything under an hour and passes 0 for under a
                    // minute. A future date makes the components negative; a negative Hours with
                    // zero Days matches no branch, leaving the label empty.
                    formattedElapsedTimeLabel = _translationProvider.GetLabelFormat("UIFormatDateTimeElapsed", "minutes", elapsedTime.Value.Minutes);
                }
            }
            return formattedElapsedTimeLabel;
        }


    }
}
