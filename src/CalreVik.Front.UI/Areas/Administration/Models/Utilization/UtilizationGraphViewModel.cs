/*
 * Data for a usage chart: the constructor stores the context and display mode, creates the three
 * empty series and builds the date axis at once. YMax gives the chart's upper bound from the main
 * and API series.
 */
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.Enums;

namespace CalreVik.Front.UI.Areas.Administration.Models.Utilization
{
    public class UtilizationGraphViewModel
    {
        public UtilizationGraphViewModel(UsageStatisticContextEnum context, UsageStatisticDisplayModeEnum displayMode)
        {
            Context = context;
            NumbersForDate = new();
            ApiNumbersForDate = new();
            ExtensionNumbersForDate = new();
            AxeX = new();
            DisplayMode = displayMode;

            // DisplayMode and AxeX must be set before this call, which reads the first and appends
            // to the second.
            DefineAxeXValues();
        }

        public UsageStatisticContextEnum Context { get; set; }
        public UsageStatisticDisplayModeEnum DisplayMode { get; set; }
        public List<DateTime> AxeX { get; set; }
        public long YMax
        {
            get 
            {
                // Takes the larger of the two series maxima, counts an empty or null series as 10
                // and never goes below 10; ExtensionNumbersForDate is not considered. Example:
                // maxima 4 and 25 give 25, maxima 3 and 7 give 10.
                var maxValue = NumbersForDate != null && NumbersForDate.Count > 0 ? NumbersForDate.Values.Max() : 10; 
                var maxApiValue = ApiNumbersForDate != null && ApiNumbersForDate.Count > 0 ? ApiNumbersForDate.Values.Max() : 10;

                var globalMax = maxValue > maxApiValue ? maxValue : maxApiValue;

                return globalMax < 10 ? 10 : globalMax;
            }
        }
        public Dictionary<DateTime, long> NumbersForDate { get; set; }
        public Dictionary<DateTime, long> ApiNumbersForDate { get; set; }
        public Dictionary<DateTime, long> ExtensionNumbersForDate { get; set; }

        /// <summary>
        /// Appends to AxeX without clearing it, so a second call adds a second set of dates.
        /// </summary>
        public void DefineAxeXValues()
        {
            // The local end of today, 23:59:59, is the newest axis point.
            var loopStartDate = DateTime.Now.Date.AddHours(23).AddMinutes(59).AddSeconds(59);
            var subtractedDate = loopStartDate;
            switch (DisplayMode)
            {
                case UsageStatisticDisplayModeEnum.Day:
                    subtractedDate = subtractedDate.AddDays(-30);
                    break;
                case UsageStatisticDisplayModeEnum.Week:
                    // Thirty weeks back, so the Week loop yields 30 points and Month yields 12;
                    // any other mode leaves the bound equal to the start and produces no points.
                    subtractedDate = subtractedDate.AddDays(-210);
                    break;
                case UsageStatisticDisplayModeEnum.Month:
                    subtractedDate = subtractedDate.AddMonths(-12);
                    break;
                default:
                    break;
            }

            // Strict comparison: the point exactly at the lower bound is left out, so Day
            // yields 30 daily points, not 31.
            while (loopStartDate > subtractedDate)
            {
                AxeX.Add(loopStartDate);

                if (DisplayMode == UsageStatisticDisplayModeEnum.Week)
                    loopStartDate = loopStartDate.AddDays(-7);
                else if (DisplayMode == UsageStatisticDisplayModeEnum.Month)
                    loopStartDate = loopStartDate.AddMonths(-1);
                else
                    loopStartDate = loopStartDate.AddDays(-1);
            }

            // Dates are added newest first; sorting puts the oldest first.
            AxeX = AxeX.OrderBy(x => x).ToList();
        }
    }
}
