/*
 * Get-or-create for schedule execution result messages, keyed by internal name. The private lookup
 * wraps GetByInternalName. When it returns null, a record is built from the name and description,
 * saved and returned, so a second call with the same name finds the saved message.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class ScheduleExecutionResultMessageSeedingOperation : IScheduleExecutionResultMessageSeedingOperation
    {
        private readonly IScheduleExecutionResultMessagesRecordRepository _scheduleExecutionResultMessagesRepository;

        public ScheduleExecutionResultMessageSeedingOperation(IScheduleExecutionResultMessagesRecordRepository scheduleExecutionResultMessageRepository)
        {
            _scheduleExecutionResultMessagesRepository = scheduleExecutionResultMessageRepository;
        }

        /// <summary>
        /// internalDescription is used only on creation. An existing message comes back with its
        /// stored description, even if the argument differs.
        /// </summary>
        public ScheduleExecutionResultMessagesRecord GetOrCreateScheduleExecutionResultMessage(string internalName, string internalDescription)
        {
            var scheduleExecutionResultMessage = GetScheduleExecutionResultMessage(internalName);
            if (scheduleExecutionResultMessage == null)
            {
                scheduleExecutionResultMessage = new ScheduleExecutionResultMessagesRecord
                {
                    InternalName = internalName,
                    InternalDescription = internalDescription
                };
                _scheduleExecutionResultMessagesRepository.Save(scheduleExecutionResultMessage);
            }
            return scheduleExecutionResultMessage;
        }

        /// <summary>
        /// A single lookup point, so the key used to find a message is the same key it is created
        /// under.
        /// </summary>
        private ScheduleExecutionResultMessagesRecord GetScheduleExecutionResultMessage(string internalName)
        {
            return _scheduleExecutionResultMessagesRepository.GetByInternalName(internalName);
        }
    }
}
