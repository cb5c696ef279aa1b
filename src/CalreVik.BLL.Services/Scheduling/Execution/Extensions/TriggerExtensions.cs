/*
 * Merges string params into a trigger's job data map, overwriting keys already present and adding
 * the rest; a null dictionary leaves the trigger unchanged.
 */
using Quartz;

namespace CalreVik.BLL.Services.Scheduling.Execution.Extensions;

public static class TriggerExtensions
{
	public static ITrigger AddOrUpdateParams(this ITrigger trigger, Dictionary<string, string> paramValuesByKey)
	{
		if (paramValuesByKey == null)
		{
			return trigger;
		}

		foreach (var paramValue in paramValuesByKey)
		{
			if (trigger.JobDataMap.Contains(paramValue.Key))
			{
				trigger.JobDataMap[paramValue.Key] = paramValue.Value;
			}
			else
			{
				trigger.JobDataMap.Add(paramValue.Key, paramValue.Value);
			}
		}

		return trigger;
	}
}
