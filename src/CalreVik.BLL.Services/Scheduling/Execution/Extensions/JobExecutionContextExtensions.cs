using Quartz;

namespace CalreVik.BLL.Services.Scheduling.Execution.Extensions;

public static class JobExecutionContextExtensions
{
	/// <summary>
	/// Trigger parameter holding the schedule id, as set by the scheduling executor.
	/// </summary>
	public const string ScheduleId = "scheduleId";

	/// <summary>
	/// Reads parameters from the trigger's data map, not the job's, so values must be set per
	/// trigger.
	/// </summary>
	public static T GetValue<T>(this IJobExecutionContext context, string paramName)
	{
		if (context == null)
		{
			throw new ArgumentNullException(paramName);
		}

		var value = context.Trigger?.JobDataMap?.Get(paramName);

		if (value == null)
		{
			// A missing key and a null value both throw, with the parameter name as the message.
			throw new ArgumentNullException(paramName);
		}

		return (T)Convert.ChangeType(value, typeof(T));
	}
}
