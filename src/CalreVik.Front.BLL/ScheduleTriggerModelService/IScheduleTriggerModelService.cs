/*
 * Contract that fills frequency select items and returns the immediate and daily ids, and fills
 * weekday items passed by reference.
 */
using Microsoft.AspNetCore.Mvc.Rendering;

namespace CalreVik.Front.BLL.ScheduleTriggerModelService;

public interface IScheduleTriggerModelService
{
    void LoadPeriodicity(List<SelectListItem> frequencies, out long? frequencyImmediateId, out long? frequencyDailyId, List<string> excludeFrequencies = null);
    void LoadDayOfTheWeek(ref List<SelectListItem> daysOfWeek);
}
