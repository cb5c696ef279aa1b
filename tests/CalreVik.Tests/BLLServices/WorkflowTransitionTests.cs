/*
 * Tests workflow validation, workflow management and the workflow engine. The first tests work
 * through the BackEnd fixture's container: path-to-final-state validation over a graph held only
 * in memory, soft deletion of a workflow, deleting a transition and deleting a linked workflow,
 * and whether a bare field value needs validation. The last two build WorkflowEngine by hand from
 * fakes made with Answering.With, with null for the other dependencies. They record which items
 * the engine deletes, saves and clears while applying workflows. Tests that save data set Admin as
 * the explicit acting user and reset it to null in finally, so no later test runs as Admin.
 */
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Workflows;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Workflows.Management;
using CalreVik.BLL.Services.Workflows.TransitionsManagement;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.BLL.Services.Workflows.WorkflowsValidation;
using CalreVik.Contracts.Constants.Workflows;
using CalreVik.DAL.Criteria;
using CalreVik.Tests.Database;
using Xunit;
using static CalreVik.Tests.FrontUI.Import.ScheduleControllerTests;

namespace CalreVik.Tests.BLLServices
{
    [Collection("BackEnd")]
    public class WorkflowTransitionTests
    {
        private readonly BackEndFixture _backEnd;

        public WorkflowTransitionTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void A_state_leads_to_a_final_state_only_through_transitions_that_start_from_it_and_a_loop_ends()
        {
            var container = _backEnd.Container;
            var translations = container.Resolve<IEntityTranslationProvider>();
            var stateService = container.Resolve<IStateService>();
            // Local factories for states and transitions; the graph exists only in memory and
            // nothing is saved.
            State NewState(long id, bool isStart = false, bool isFinal = false) => new State(translations) { Id = id, IsStart = isStart, IsFinal = isFinal };
            // A transition only knows its arrival state; the states it starts from come from
            // TransitionStartStates.
            Transition NewTransition(long id, long arrival) => new Transition(translations, stateService) { Id = id, ArrivalStateId = arrival };

            // draft -> review -> published (final); draft -> parked (dead end); review <-> rework (loop, no exit).
            var draft = NewState(1, isStart: true);
            var review = NewState(2);
            var published = NewState(3, isFinal: true);
            var parked = NewState(4);
            var rework = NewState(5);
            // Transitions arrive as follows: 10 in state 2, 11 in 3, 12 in 4, 13 in 5 and 14 in 2.
            // The start pairs tie 10 and 12 to state 1, 11 and 13 to state 2, and 14 to state 5.
            var workflow = new Workflow(translations)
            {
                States = new List<State> { draft, review, published, parked, rework },
                Transitions = new List<Transition> { NewTransition(10, 2), NewTransition(11, 3), NewTransition(12, 4), NewTransition(13, 5), NewTransition(14, 2) },
                TransitionStartStates = new (long State, long Transition)[] { (1, 10), (2, 11), (1, 12), (2, 13), (5, 14) }
                    .Select(p => new TransitionsStartState { StateId = p.State, TransitionId = p.Transition }).ToList(),
            };
            var validation = container.Resolve<IWorkflowValidation>();

            // draft reaches published by transition 10 to review, then 11.
            Assert.True(validation.CheckExistingPathToFinalState(workflow, draft));
            // rework goes back to review by 14 and then reaches published by 11.
            Assert.True(validation.CheckExistingPathToFinalState(workflow, rework));
            // No transition starts from parked, so it has no path.
            Assert.False(validation.CheckExistingPathToFinalState(workflow, parked));
            // A null state yields false rather than throwing.
            Assert.False(validation.CheckExistingPathToFinalState(workflow, null));

            // Without the review -> published transition, the review/rework loop has no way out.
            workflow.TransitionStartStates.RemoveAll(s => s.TransitionId == 11);
            // With 11 gone, draft can still reach review, parked and rework, none of them final.
            // The search must stop on the review and rework loop and report false.
            Assert.False(validation.CheckExistingPathToFinalState(workflow, draft));
        }

        [Fact]
        public void A_deleted_workflow_leaves_the_live_list_and_still_reserves_its_name()
        {
            var container = _backEnd.Container;
            var actingUser = container.Resolve<IActingUserManager>();
            // The saves below run as Admin, set here as the explicit acting user.
            actingUser.SetExplicitUser(container.Resolve<IUserService>().GetByLogin("Admin"));
            try
            {
                var workflows = container.Resolve<IWorkflowService>();
                var retired = new Workflow(container.Resolve<IEntityTranslationProvider>());
                retired.SetInternalFields("h67 retired workflow");
                workflows.Save(retired);
                var id = retired.Id;
                // Reads the workflow back by id and marks that instance, not the one that was just
                // saved.
                var cached = workflows.GetById(id.Value);

                // MarkForDeletion followed by Save removes the workflow from the live list but
                // keeps it retrievable with deleted rows, as the checks below show.
                cached.MarkForDeletion();
                workflows.Save(cached);

                Assert.DoesNotContain(workflows.GetAll(), w => w.Id == id);
                // withDeleted still finds the workflow by name; the ?. turns a missing result into
                // a failed equality check rather than a NullReferenceException.
                Assert.Equal(id, workflows.GetByName("h67 retired workflow", withDeleted: true)?.Id);
                // The deleted workflow still counts, so its name remains taken; the second
                // argument is null here.
                Assert.True(workflows.ExistsWithDeleted("h67 retired workflow", null));
            }
            finally
            {
                // Resetting to null keeps the acting user from leaking into other tests that share
                // the container.
                actingUser.SetExplicitUser(null);
            }
        }

        [Fact]
        public void A_field_value_of_neither_an_item_nor_an_association_needs_no_validation()
        {
            var container = _backEnd.Container;

            // A FieldValue built with only a field service carries neither an item nor an
            // association.
            Assert.False(container.Resolve<IUpdateWorkflowService>().FieldValueMustBeValidated(new FieldValue(container.Resolve<IFieldService>())));
        }

        /// <summary>
        /// Minimal model that only gives UpsertWorkflow a name and a description; Id stays null for
        /// a new workflow.
        /// </summary>
        private class WorkflowModel : IParameterElementModel
        {
            public long? Id { get; set; }
            public string InternalName { get; set; }
            public string InternalDescription { get; set; }
        }

        // A new workflow comes with its initial and final states and transitions.
        private static Workflow NewWorkflow(IContainer container, string name) =>
            container.Resolve<IWorkflowManagementService>().UpsertWorkflow(new WorkflowModel { InternalName = name, InternalDescription = name },
                TargetWorkflowEnum.MetadataInstance, false, new List<long>(), new List<long>(), container.Resolve<IUserService>().GetByLogin("Admin").Id.Value).Workfow;

        [Fact]
        public void Deleting_a_transition_keeps_the_workflow_default_transition_that_points_to_another_one()
        {
            var container = _backEnd.Container;
            var actingUser = container.Resolve<IActingUserManager>();
            actingUser.SetExplicitUser(container.Resolve<IUserService>().GetByLogin("Admin"));
            try
            {
                var workflows = container.Resolve<IWorkflowService>();
                var transitions = container.Resolve<ITransitionService>();
                var workflow = NewWorkflow(container, "h65 default kept");
                var states = container.Resolve<IStateService>().GetByWorkflowId(workflow.Id.Value).ToList();
                // Single throws unless the new workflow has exactly one transition marked IsStart.
                var initialTransition = transitions.GetByWorkflowId(workflow.Id.Value).Single(t => t.IsStart);
                // shortcut arrives directly in the final state; the start-state row saved two
                // lines below makes it start from the start state.
                var shortcut = new Transition(container.Resolve<IEntityTranslationProvider>(), container.Resolve<IStateService>()) { ArrivalStateId = states.Single(s => s.IsFinal).Id };
                shortcut.SetInternalFields("h65 shortcut", "h65 shortcut");
                transitions.Save(shortcut);
                container.Resolve<ITransitionsStartStateService>().Save(new TransitionsStartState { TransitionId = shortcut.Id, StateId = states.Single(s => s.IsStart).Id });
                var stored = workflows.GetById(workflow.Id.Value, false, false, false);
                // The default transition is pointed at the initial transition, not at shortcut, so
                // deleting shortcut must not touch it.
                stored.DefaultTransitionId = initialTransition.Id;
                workflows.Save(stored);

                // Deletes the transition that the default does not point to.
                var result = container.Resolve<ITransitionsManagementService>().DeleteTransition(shortcut.Id.Value);

                Assert.Equal(TransitionsManagementServiceResultEnum.DeleteSuccess, result.TransitionsManagementServiceResultEnum);
                // Read again from storage, the default transition still equals the initial
                // transition's id.
                Assert.Equal(initialTransition.Id, workflows.GetById(workflow.Id.Value, false, false, false).DefaultTransitionId);
            }
            finally
            {
                actingUser.SetExplicitUser(null);
            }
        }

        [Fact]
        public void A_workflow_linked_to_an_association_definition_is_deleted()
        {
            var container = _backEnd.Container;
            var actingUser = container.Resolve<IActingUserManager>();
            actingUser.SetExplicitUser(container.Resolve<IUserService>().GetByLogin("Admin"));
            try
            {
                var workflow = NewWorkflow(container, "h65 association workflow");
                // Links the workflow to the first association definition and the first event
                // trigger; First throws if either table is empty.
                container.Resolve<IMetadataTypesWorkflowService>().Save(new MetadataTypesWorkflow(container.Resolve<IEventTriggerService>())
                {
                    WorkflowId = workflow.Id,
                    AssociationDefinitionId = container.Resolve<IAssociationDefinitionService>().GetAll().First().Id,
                    EventTriggerId = container.Resolve<IEventTriggerService>().GetAll().First().Id
                });

                // Deleting must succeed despite the association link.
                var result = container.Resolve<IWorkflowManagementService>().DeleteWorkflow(workflow.Id.Value);

                Assert.Equal(WorkflowManagementResultEnum.DeleteSuccess, result.WorkflowManagementResultEnum);
                // The deleted workflow is gone from the live list.
                Assert.DoesNotContain(container.Resolve<IWorkflowService>().GetAll(), w => w.Id == workflow.Id);
            }
            finally
            {
                actingUser.SetExplicitUser(null);
            }
        }

        [Fact]
        public void Applying_two_workflows_runs_the_delete_action_of_one_initial_transition_only_on_the_items_of_that_workflow()
        {
            var container = _backEnd.Container;
            var translations = container.Resolve<IEntityTranslationProvider>();
            // Every state lookup returns a new State whose Id is the first argument.
            var stateService = Answering<IStateService>.With((method, args) => new State(translations) { Id = (long)args[0] });
            var eventTriggers = container.Resolve<IEventTriggerService>();
            // Workflow 1 deletes what enters its initial state 10; workflow 2 starts its items in state 20 with no action.
            Workflow NewWorkflow(long id, long metadataTypeId) => new Workflow(translations)
            {
                Id = id, DefaultTransitionId = id * 100, States = new List<State> { new State(translations) { Id = id * 10 } },
                MetadataTypesWorkflows = new List<MetadataTypesWorkflow> { new MetadataTypesWorkflow(eventTriggers) { WorkflowId = id, MetadataTypeId = metadataTypeId, EventTriggerId = 1 } }
            };
            // id * 100 and id * 10 give workflow 1 default transition 100 and state 10 for type
            // 101, and workflow 2 default transition 200 and state 20 for type 102.
            var workflows = new[] { NewWorkflow(1, 101), NewWorkflow(2, 102) };
            MetadataInstance NewItem(long id, long metadataTypeId, long? stateId) => new MetadataInstance(container.Resolve<ITranslationContext>(), container.Resolve<IFieldService>(),
                container.Resolve<IMetadataTypeService>(), container.Resolve<IStateService>(), container.Resolve<IDomainService>()) { Id = id, MetadataTypeId = metadataTypeId, StateId = stateId };
            // Items with no state yet, of types 101 and 102, so each one enters its own workflow.
            var itemOfFirst = NewItem(1001, 101, null);
            var itemOfSecond = NewItem(2001, 102, null);
            // An item still in the second workflow's state whose type is no longer linked to it: the workflow leaves it.
            var itemLeavingSecond = NewItem(2002, 103, 20);
            var deleted = new List<long>();
            // GetDeleteAction returns an action that records the ids it deletes; every other
            // factory method gets a list action that does nothing.
            var applicables = Answering<IWorkflowApplicableFactory>.With((method, args) => method.Name == nameof(IWorkflowApplicableFactory.GetDeleteAction)
                ? new System.Action<long, TargetWorkflowEnum>((id, target) => deleted.Add(id))
                : new System.Action<List<IWorkflowApplicable>>(list => { }));
            // A criteria with state ids finds the items in those states, here only
            // itemLeavingSecond in state 20; otherwise the search finds the items whose type is in
            // the criteria's types.
            var items = Answering<IMetadataInstanceService>.With((method, args) =>
            {
                var criteria = (MetadataWorkflowCriteria)args[0];
                var found = criteria.StateIds.Any()
                    ? new[] { itemLeavingSecond }.Where(i => criteria.StateIds.Contains(i.StateId.Value))
                    : new[] { itemOfFirst, itemOfSecond }.Where(i => criteria.MetadataTypeIds.Contains(i.MetadataTypeId.Value));
                return found.Cast<IWorkflowApplicable>().ToList();
            });
            var deleteAction = new CalreVik.BLL.Core.Entities.Workflows.Action { Id = 7, ActionCategoryId = 8 };
            var deleteCategory = new ActionCategory { Id = 8 };
            deleteCategory.SetInternalFields("Delete");
            // The transition fake sets ArrivalStateId to id / 10, so 100 arrives in 10 and 200 in
            // 20. Only transition 100 has an action, 5, which points to action 7 in category 8
            // named Delete.
            var engine = new WorkflowEngine(
                Answering<IWorkflowService>.With((method, args) => workflows.Single(w => w.Id == (long)args[0])),
                Answering<IMetadataStatesHistoryService>.With((method, args) => new List<MetadataStatesHistory>()),
                Answering<ITransitionService>.With((method, args) => new Transition(translations, stateService) { Id = (long)args[0], ArrivalStateId = (long)args[0] / 10 }),
                null,
                Answering<ITransitionActionService>.With((method, args) => (long)args[0] == 100
                    ? new List<TransitionAction> { new TransitionAction(Answering<IActionService>.With((m, a) => deleteAction)) { Id = 5, TransitionId = 100, ActionId = 7 } }
                    : new List<TransitionAction>()),
                Answering<IActionCategoryService>.With((method, args) => deleteCategory),
                applicables, stateService, null, null,
                Answering<IEventTriggerService>.With((method, args) => false),
                null, null, null,
                Answering<IUpdateWorkflowService>.With((method, args) => null),
                null, null, null, null, items, null, null, null, null);

            engine.ApplyWorkflows(new List<long> { 1, 2 }, TargetWorkflowEnum.MetadataInstance, 1);

            // Only 1001 enters state 10 through transition 100, which carries the delete action;
            // 2001 and 2002 belong to workflow 2, whose transitions have no action.
            Assert.Equal(new long[] { 1001 }, deleted);
        }

        [Fact]
        public void Applying_a_workflow_that_an_item_leaves_saves_and_clears_that_item_once()
        {
            var container = _backEnd.Container;
            var translations = container.Resolve<IEntityTranslationProvider>();
            // Every state lookup returns a new State whose Id is the first argument.
            var stateService = Answering<IStateService>.With((method, args) => new State(translations) { Id = (long)args[0] });
            // Workflow 3 has default transition 300, state 30 and a link to type 301 only.
            var workflow = new Workflow(translations)
            {
                Id = 3, DefaultTransitionId = 300, States = new List<State> { new State(translations) { Id = 30 } },
                MetadataTypesWorkflows = new List<MetadataTypesWorkflow> { new MetadataTypesWorkflow(container.Resolve<IEventTriggerService>()) { WorkflowId = 3, MetadataTypeId = 301, EventTriggerId = 1 } }
            };
            // An item still in the workflow's state whose type is no longer linked to it: the workflow leaves it.
            var leaving = new MetadataInstance(container.Resolve<ITranslationContext>(), container.Resolve<IFieldService>(),
                container.Resolve<IMetadataTypeService>(), container.Resolve<IStateService>(), container.Resolve<IDomainService>()) { Id = 3002, MetadataTypeId = 302, StateId = 30 };
            // The fakes below fill these lists with what the engine passes for saving and for
            // clearing.
            List<IWorkflowApplicable> saved = null, cleared = null;
            var engine = new WorkflowEngine(
                Answering<IWorkflowService>.With((method, args) => workflow),
                Answering<IMetadataStatesHistoryService>.With((method, args) => new List<MetadataStatesHistory>()),
                Answering<ITransitionService>.With((method, args) => new Transition(translations, stateService) { Id = 300, ArrivalStateId = 30 }),
                null,
                Answering<ITransitionActionService>.With((method, args) => new List<TransitionAction>()),
                null,
                Answering<IWorkflowApplicableFactory>.With((method, args) => new System.Action<List<IWorkflowApplicable>>(list => saved = list)),
                stateService, null, null,
                Answering<IEventTriggerService>.With((method, args) => false),
                null, null, null,
                Answering<IUpdateWorkflowService>.With((method, args) => { cleared = ((IList<IWorkflowApplicable>)args[0]).ToList(); return null; }),
                null, null, null, null,
                Answering<IMetadataInstanceService>.With((method, args) => ((MetadataWorkflowCriteria)args[0]).StateIds.Any()
                    ? new List<IWorkflowApplicable> { leaving } : new List<IWorkflowApplicable>()),
                null, null, null, null);

            engine.ApplyWorkflows(new List<long> { 3 }, TargetWorkflowEnum.MetadataInstance, 1);

            // Leaving the workflow resets the item's state to null.
            Assert.Null(leaving.StateId);
            // Each list holds the item exactly once, so it is saved and cleared once rather than
            // once per lookup.
            Assert.Equal(new IWorkflowApplicable[] { leaving }, saved);
            Assert.Equal(new IWorkflowApplicable[] { leaving }, cleared);
        }
    }
}
