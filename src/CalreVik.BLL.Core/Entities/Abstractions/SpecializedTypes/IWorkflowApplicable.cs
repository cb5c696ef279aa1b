/*
 * Contract for an entity run through a workflow. It has a settable state and event trigger id,
 * field values, creation and update tracking with settable user ids, logical deletion and a main
 * label in an optional language.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Workflows;
using System;

namespace CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes
{
    public interface IWorkflowApplicable : IIdentifiable, ILogicalDelete
    {
        long? StateId { get; set; }

        State State { get; }

        long? EventTriggerId { get; set; }

        FieldValueCollection FieldValues { get; }

        long? WorkflowRelatedTypeId { get; }

        DateTime? CreationTime { get; }

        long? CreationUserId { get; set; }

        DateTime? UpdateTime { get; }

        long? UpdateUserId { get; set; }

        string GetMainLabel(long? languageId = null);
    }
}
