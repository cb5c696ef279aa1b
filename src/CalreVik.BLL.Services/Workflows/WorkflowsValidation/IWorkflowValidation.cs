/*
 * Declares the contract for validating a workflow definition, with errors returned as model
 * errors, and for checking whether a final state can be reached from a given state. The enum lists
 * workflow validation error kinds, each linked by its attribute to a localized message key.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Services.Globalization.Attributes;
using CalreVik.Framework.ModelValidation;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Workflows.WorkflowsValidation
{
    public interface IWorkflowValidation
    {
        IEnumerable<IEntityModelError> ValidateWorkflow(Workflow workflow);

        /// <summary>
        /// The state is passed apart from the workflow, so reachability of a final state can be
        /// checked from any of its states, not only the initial one.
        /// </summary>
        bool CheckExistingPathToFinalState(Workflow workflow, State state);
    }

    /// <summary>
    /// No explicit values are set, so members are numbered 0 to 14 in declaration order. Inserting
    /// or reordering members changes the numbers of every member after them.
    /// </summary>
    public enum WorkflowModelErrorEnum
    {
        /// <summary>
        /// Every member uses the same resource group, "Enum.WorkflowValidationErrors", with its own
        /// key for the message.
        /// </summary>
        [LocalizedDescription("Enum.WorkflowValidationErrors", "atLeastOneInitialTransition")]
        AtLeastOneInitialTransition,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "onlyOneInitialTransition")]
        OnlyOneInitialTransition,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "atLeastOneInitialState")]
        AtLeastOneInitialState,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "onlyOneInitialState")]
        OnlyOneInitialState,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "initialTransitionMustArrivalInitialState")]
        InitialTransitionMustArrivalInitialState,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "atLeastOneFinalState")]
        AtLeastOneFinalState,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "arrivalStateNull")]
        ArrivalStateNull,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "incorrectArrivalState")]
        IncorrectArrivalState,

        /// <summary>
        /// This key says "Start" where the member name says "Initial", so the resource entry must
        /// be found by this key and cannot be derived from the name.
        /// </summary>
        [LocalizedDescription("Enum.WorkflowValidationErrors", "noPathFromStartToFinalState")]
        NoPathFromInitialToFinalState,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "noPathFromAssignedStateToFinalState")]
        NoPathFromAssignedStateToFinalState,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "transitionAlreadyExists")]
        TransitionAlreadyExists,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "arrivalStateDifferentStartState")]
        ArrivalStateDifferentStartState,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "expirationTransitionIncorrect")]
        ExpirationTransitionIncorrect,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "cannotDeleteDefaultTransition")]
        CannotDeleteDefaultTransition,

        [LocalizedDescription("Enum.WorkflowValidationErrors", "initialStateCantBeFinalState")]
        InitialStateCantBeFinalState
    }
}
