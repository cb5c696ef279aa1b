using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Workflows.UpdateWorkflow;
using CalreVik.BLL.Services.Workflows.WorkflowsValidation;
using CalreVik.Tests.Database;
using Xunit;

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
            State NewState(long id, bool isStart = false, bool isFinal = false) => new State(translations) { Id = id, IsStart = isStart, IsFinal = isFinal };
            Transition NewTransition(long id, long arrival) => new Transition(translations, stateService) { Id = id, ArrivalStateId = arrival };

            // draft -> review -> published (final); draft -> parked (dead end); review <-> rework (loop, no exit).
            var draft = NewState(1, isStart: true);
            var review = NewState(2);
            var published = NewState(3, isFinal: true);
            var parked = NewState(4);
            var rework = NewState(5);
            var workflow = new Workflow(translations)
            {
                States = new List<State> { draft, review, published, parked, rework },
                Transitions = new List<Transition> { NewTransition(10, 2), NewTransition(11, 3), NewTransition(12, 4), NewTransition(13, 5), NewTransition(14, 2) },
                TransitionStartStates = new (long State, long Transition)[] { (1, 10), (2, 11), (1, 12), (2, 13), (5, 14) }
                    .Select(p => new TransitionsStartState { StateId = p.State, TransitionId = p.Transition }).ToList(),
            };
            var validation = container.Resolve<IWorkflowValidation>();

            Assert.True(validation.CheckExistingPathToFinalState(workflow, draft));
            Assert.True(validation.CheckExistingPathToFinalState(workflow, rework));
            Assert.False(validation.CheckExistingPathToFinalState(workflow, parked));
            Assert.False(validation.CheckExistingPathToFinalState(workflow, null));

            // Without the review -> published transition, the review/rework loop has no way out.
            workflow.TransitionStartStates.RemoveAll(s => s.TransitionId == 11);
            Assert.False(validation.CheckExistingPathToFinalState(workflow, draft));
        }

        [Fact]
        public void A_deleted_workflow_leaves_the_live_list_and_still_reserves_its_name()
        {
            var container = _backEnd.Container;
            var actingUser = container.Resolve<IActingUserManager>();
            actingUser.SetExplicitUser(container.Resolve<IUserService>().GetByLogin("Admin"));
            try
            {
                var workflows = container.Resolve<IWorkflowService>();
                var retired = new Workflow(container.Resolve<IEntityTranslationProvider>());
                retired.SetInternalFields("h67 retired workflow");
                workflows.Save(retired);
                var id = retired.Id;
                var cached = workflows.GetById(id.Value);

                cached.MarkForDeletion();
                workflows.Save(cached);

                Assert.DoesNotContain(workflows.GetAll(), w => w.Id == id);
                Assert.Equal(id, workflows.GetByName("h67 retired workflow", withDeleted: true)?.Id);
                Assert.True(workflows.ExistsWithDeleted("h67 retired workflow", null));
            }
            finally
            {
                actingUser.SetExplicitUser(null);
            }
        }

        [Fact]
        public void A_field_value_of_neither_an_item_nor_an_association_needs_no_validation()
        {
            var container = _backEnd.Container;

            Assert.False(container.Resolve<IUpdateWorkflowService>().FieldValueMustBeValidated(new FieldValue(container.Resolve<IFieldService>())));
        }
    }
}
