/*
 * Exercises the role rights on workflow transitions through a RoleRightWorkflowTransitionService
 * built by hand over an in-memory repository, a cached indexed list and a DAL-to-BLL mapper. Each
 * test takes a fresh service from NewService and saves its own rows. The tests then check three
 * things: merging a role list into a transition, filtering on AllowExecution, and saving a right
 * while GetAll is still being enumerated.
 */
using System.Linq;
using CalreVik.BLL.Core.CacheManagement;
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Mapping.DALToBLL.Workflows;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Workflows;
using CalreVik.DAL.Repository;
using CalreVik.Framework.Cache;
using CalreVik.Tests.DAL;
using Xunit;

namespace CalreVik.Tests.BLLCore
{
    public class WorkflowRightsTests
    {
        /// <summary>
        /// Wires the service by hand over a new InMemoryContextProvider, so no container or shared
        /// database is involved, and returns it after emptying its cache.
        /// </summary>
        private static RoleRightWorkflowTransitionService NewService()
        {
            var service = new RoleRightWorkflowTransitionService(
                new CacheServiceIndexedList(new CacheUtils(), new CacheLifetimeManager()),
                new RoleRightWorkflowTransitionsRecordRepository(new InMemoryContextProvider()),
                new RoleRightWorkflowTransitionsRecordDALToBLLMapper(),
                new SimpleEntityModelErrorFactory());
            // The cache is process-wide; start from the database of this test.
            service.ClearCache();
            return service;
        }

        [Fact]
        public void Merging_roles_on_a_transition_adds_the_missing_rights_and_deletes_the_others()
        {
            var service = NewService();

            service.MergeListRoles(10, new[] { 1L, 2L });
            // The second list is the whole wanted set for transition 10: role 1 is removed, role 2
            // is kept and role 3 is added, so exactly roles 2 and 3 remain.
            service.MergeListRoles(10, new[] { 2L, 3L });

            var rights = service.GetByTransitionId(10).ToList();
            // RoleId is nullable, hence long?[]; OrderBy makes the check independent of the order
            // in which the repository returns its rows.
            Assert.Equal(new long?[] { 2, 3 }, rights.Select(r => r.RoleId).OrderBy(id => id));
            Assert.All(rights, r => Assert.True(r.AllowExecution));
            // Role 1 only had a right on transition 10, so once the merge drops it, role 1 has no
            // right anywhere.
            Assert.Empty(service.GetByRoleId(1));
        }

        [Fact]
        public void Only_allowed_rights_are_kept_when_asked_and_a_null_list_changes_nothing()
        {
            var service = NewService();
            service.SaveList(new[]
            {
                new RoleRightWorkflowTransition { TransitionId = 20, RoleId = 1, AllowExecution = true },
                new RoleRightWorkflowTransition { TransitionId = 20, RoleId = 2, AllowExecution = false },
                new RoleRightWorkflowTransition { TransitionId = 21, RoleId = 1, AllowExecution = true },
            });

            // A null role list leaves both rights of transition 20 in place, the allowed one and
            // the refused one.
            service.MergeListRoles(20, null);

            Assert.Equal(2, service.GetByTransitionId(20).Count());
            // onlyAllowed drops role 2, whose AllowExecution is false, and leaves role 1.
            Assert.Equal(new long?[] { 1 }, service.GetByTransitionId(20, onlyAllowed: true).Select(r => r.RoleId));
            // Across transitions 20 and 21 the allowed rights are role 1 on 20 and role 1 on 21,
            // which makes two.
            Assert.Equal(2, service.GetByTransitionsIds(new() { 20, 21 }, onlyAllowed: true).Count());
        }

        [Fact]
        public void A_right_saved_while_the_rights_are_read_leaves_the_reading_whole()
        {
            var service = NewService();
            service.SaveList(new[]
            {
                new RoleRightWorkflowTransition { TransitionId = 30, RoleId = 1, AllowExecution = true },
                new RoleRightWorkflowTransition { TransitionId = 30, RoleId = 2, AllowExecution = true },
            });

            var read = 0;
            // The save runs after the first right has been yielded; the enumeration must not throw
            // on the changed collection and must not pick up the new right.
            foreach (var right in service.GetAll())
            {
                // Another request saves a right in the middle of this reading.
                if (read++ == 0)
                    service.Save(new RoleRightWorkflowTransition { TransitionId = 31, RoleId = 1, AllowExecution = true });
            }

            // Exactly the two rights saved before the reading were seen.
            Assert.Equal(2, read);
            // A new GetAll sees the saved right as well: 2 + 1 = 3.
            Assert.Equal(3, service.GetAll().Count());
        }
    }
}
