/*
 * Names three schedule element types; Document's value is the short "Doc".
 */
namespace CalreVik.Contracts.Constants.Scheduler;

public class ScheduleElementTypeKey
{
    public const string Document = "Doc";
    public const string Storage = "Storage";
    public const string Flow = "Flow";
}
