/*
 * Day, Week and Month periods, valued 0 to 2, each tagged with a localized description under one
 * shared group string.
 */
using CalreVik.BLL.Services.Globalization.Attributes;

namespace CalreVik.Front.BLL.Enums;

public enum UsageStatisticDisplayModeEnum
{
    [LocalizedDescription("Enum.DisplayModeUsageStatistics", "Day")]
    Day,
    [LocalizedDescription("Enum.DisplayModeUsageStatistics", "Week")]
    Week,
    [LocalizedDescription("Enum.DisplayModeUsageStatistics", "Month")]
    Month
}
