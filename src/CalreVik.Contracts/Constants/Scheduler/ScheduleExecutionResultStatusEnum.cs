/*
 * Single-bit flags: Ok is 32 though listed first, Info is 64, All ORs every bit to 127 and
 * AllExceptDeleted leaves out Deleted (2), giving 125.
 */
using System;

namespace CalreVik.Contracts.Constants.Scheduler;

[Flags]
public enum ScheduleExecutionResultStatusEnum
{
    /// <summary>
    /// No member has the value 0, so a default-initialised value matches no named flag.
    /// </summary>
    Ok = 1 << 5
    , Added = 1 << 0
    , Deleted = 1 << 1
    , Updated = 1 << 2
    , InError = 1 << 3
    , InWarning = 1 << 4
    , Info = 1 << 6
    , AllExceptDeleted = Added | Ok | Updated | InError | InWarning | Info
    , All = Ok | Added | Deleted | Updated | InError | InWarning | Info
}
