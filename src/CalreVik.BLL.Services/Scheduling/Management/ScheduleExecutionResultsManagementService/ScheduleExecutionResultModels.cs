/*
 * Data carriers for what a schedule execution produced. A ScheduleExecutionResultBase pairs a
 * message id and complementary text with the metadata or association instance it concerns, and a
 * ScheduleExecutionResultEntry groups such items under one status and cartography error.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Connectivity.Common.Enums;
using CalreVik.Contracts.Constants.Scheduler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService
{
    public class ScheduleExecutionResultBase
    {
        #region Ctor

        public ScheduleExecutionResultBase()
        {
        }

        /// <summary>
        /// The three-argument overloads chain through this constructor and then add either a
        /// metadata or an association instance, so each item built by a constructor refers to at
        /// most one of the two.
        /// </summary>
        public ScheduleExecutionResultBase(string messageComplement, long scheduleExecutionResultMessageId)
            : this()
        {
            MessageComplement = messageComplement;
            ScheduleExecutionResultMessageId = scheduleExecutionResultMessageId;
        }

        public ScheduleExecutionResultBase(string messageComplement, long scheduleExecutionResultMessageId, MetadataInstance metadataInstance)
            : this(messageComplement, scheduleExecutionResultMessageId)
        {
            Metadata = metadataInstance;
        }

        public ScheduleExecutionResultBase(string messageComplement, long scheduleExecutionResultMessageId, AssociationInstance associationInstance)
            : this(messageComplement, scheduleExecutionResultMessageId)
        {
            Association = associationInstance;
        }

        #endregion

        #region Propreties

        public MetadataInstance Metadata { get; set; }

        public AssociationInstance Association { get; set; }

        public string MessageComplement { get; set; }

        public long? ScheduleExecutionResultMessageId { get; set; }

        #endregion
    }

    public class ScheduleExecutionResultEntry
    {
        #region Ctor

        /// <summary>
        /// Only Messages is created here; ScheduledMetadataList and AssociationIdList start null,
        /// so callers must assign them before adding items, and Status and CartographyElementError
        /// start at their enums' zero value.
        /// </summary>
        public ScheduleExecutionResultEntry()
        {
            Messages = new List<ScheduleExecutionResultBase>();
        }

        #endregion

        #region Propreties

        public ScheduleExecutionResultStatusEnum Status { get; set; }
        
        public IList<ScheduleExecutionResultBase> ScheduledMetadataList { get; set; }

        public IList<ScheduleExecutionResultBase> AssociationIdList { get; set; }

        public IList<ScheduleExecutionResultBase> Messages { get; set; }
        
        public CartographyElementErrorEnum CartographyElementError { get; set; }
        #endregion
    }
}
