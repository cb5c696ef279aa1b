/*
 * Runs the generic repositories and the unit of work on the EF Core in-memory database that
 * InMemoryContextProvider opens. Each test builds its own provider, and each provider names its
 * database with a new GUID, so no rows pass from one test to another. Repositories and units of
 * work built on the same provider share its database, so a test can write through one and read
 * through another. The last two tests use contexts directly to check how navigation properties
 * load.
 */
using System;
using System.Linq;
using CalreVik.DAL;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository;
using CalreVik.Framework.Criteria.Criteria;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace CalreVik.Tests.DAL
{
    public class RepositoryTests
    {
        /// <summary>
        /// Builds an unsaved synonym whose Values comes from the name, so the asserts can predict
        /// it: "car" gives "car,alias". The order argument sets DisplayOrder for the sorting test.
        /// </summary>
        private static SynonymsRecord Synonym(string name, int order = 0) =>
            new SynonymsRecord { InternalName = name, Values = name + ",alias", DisplayOrder = order, CreationTime = DateTime.UtcNow };

        [Fact]
        public void A_synonym_is_inserted_read_back_and_updated_through_its_repository()
        {
            var repository = new SynonymsRecordRepository(new InMemoryContextProvider());
            var synonym = Synonym("car");

            // Save is expected to report one written row and to leave the entity no longer new,
            // with the SynonymId that GetById reads back.
            Assert.Equal(1, repository.Save(synonym));
            Assert.False(synonym.IsNew);

            var read = repository.GetById(synonym.SynonymId);
            Assert.Equal("car,alias", read.Values);

            // Saving the instance read back must take the update path: GetAll still holding a
            // single row shows that no second insert happened.
            read.Values = "car,auto";
            repository.Save(read);

            Assert.Equal("car,auto", repository.GetById(synonym.SynonymId).Values);
            Assert.Single(repository.GetAll());
        }

        [Fact]
        public void Non_deleted_lists_leave_out_rows_with_a_delete_time_or_a_delete_user()
        {
            var repository = new SynonymsRecordRepository(new InMemoryContextProvider());
            var kept = Synonym("kept");
            var deletedAt = Synonym("deletedAt");
            deletedAt.DeleteTime = DateTime.UtcNow;
            var deletedBy = Synonym("deletedBy");
            deletedBy.DeleteUserId = 7;
            repository.SaveList(new[] { kept, deletedAt, deletedBy });

            // Either DeleteTime or DeleteUserId is enough to hide a row, so of the three saved
            // rows only "kept" is listed. Count over all rows still gives 3, so the hidden rows
            // stay stored.
            Assert.Equal(new[] { "kept" }, repository.GetAllNonDeleted().Select(s => s.InternalName));
            Assert.Equal(3, repository.Count(s => true));
        }

        [Fact]
        public void Ordered_lists_are_paged_after_sorting()
        {
            var repository = new SynonymsRecordRepository(new InMemoryContextProvider());
            repository.SaveList(new[] { Synonym("c", 3), Synonym("a", 1), Synonym("d", 4), Synonym("b", 2) });

            // The query filters, then sorts, then pages. Without "d" and by DisplayOrder
            // descending, the rows are c(3), b(2), a(1), and PaginationCriteria(1, 2) is expected
            // to give the two after c.
            var page = repository.GetListOrdered(s => s.InternalName != "d", new PaginationCriteria(1, 2), s => s.DisplayOrder, ascending: false);

            Assert.Equal(new[] { "b", "a" }, page.Select(s => s.InternalName));
        }

        [Fact]
        public void A_unit_of_work_writes_nothing_before_its_commit()
        {
            var provider = new InMemoryContextProvider();
            var repository = new SynonymsRecordRepository(provider);

            // The unit of work and the repository share the provider, and so the database, but not
            // a context. Until Commit, the repository sees no rows.
            using (var unitOfWork = new UnitOfWork<CalreVik7Entities>(provider))
            {
                unitOfWork.Repository<SynonymsRecord>().SaveList(new[] { Synonym("x"), Synonym("y") });
                Assert.False(repository.Any(s => true));

                unitOfWork.Commit();
            }

            Assert.Equal(2, repository.Count(s => s.InternalName == "x" || s.InternalName == "y"));
        }

        [Fact]
        public void A_setting_definition_reads_back_the_other_definition_it_depends_on()
        {
            var provider = new InMemoryContextProvider();
            var repository = new SettingDefinitionsRecordRepository(provider);
            var condition = new SettingDefinitionsRecord { SettingKey = "ExportEnabled", SettingCategoryId = 1, SettingUsageId = 1, DataTypeId = 1 };
            // The condition is saved first so that its generated SettingDefinitionId exists to put
            // on the dependent.
            repository.Save(condition);
            var dependent = new SettingDefinitionsRecord { SettingKey = "ExportFolder", SettingCategoryId = 1, SettingUsageId = 1, DataTypeId = 1, ConditionSettingDefinitionId = condition.SettingDefinitionId, ConditionSettingDefinitionValue = "true" };
            repository.Save(dependent);

            using var context = provider.GetContextInstance<CalreVik7Entities>();
            var read = context.SettingDefinitions.Include(d => d.ConditionSettingDefinition).Single(d => d.SettingKey == "ExportFolder");

            Assert.Equal("ExportEnabled", read.ConditionSettingDefinition.SettingKey);
        }

        [Fact]
        public void A_failed_execution_reads_back_the_user_who_caught_it_up()
        {
            var provider = new InMemoryContextProvider();
            using (var context = provider.GetContextInstance<CalreVik7Entities>())
            {
                context.Users.AddRange(
                    new UsersRecord { UserId = 1, Login = "catchup.user", CreationTime = DateTime.UtcNow },
                    new UsersRecord { UserId = 2, Login = "delete.user", CreationTime = DateTime.UtcNow });
                context.Set<StoredProcedureExecutionsFailedRecord>().Add(new StoredProcedureExecutionsFailedRecord
                {
                    Schema = "search", StoredProcedure = "RefreshIndex", ParameterName = "metadataId", Parameter = "5", ParameterType = "System.Int64",
                    ExecutionTime = DateTime.UtcNow, CatchUpTime = DateTime.UtcNow, CatchUpUserId = 1, DeleteTime = DateTime.UtcNow, DeleteUserId = 2
                });
                context.SaveChanges();
            }

            // A second context holds none of the objects the first one tracked, so CatchUpUser
            // must be loaded from the saved rows. It must follow CatchUpUserId to user 1, not
            // DeleteUserId to user 2.
            using (var context = provider.GetContextInstance<CalreVik7Entities>())
            {
                var read = context.Set<StoredProcedureExecutionsFailedRecord>().Include(e => e.CatchUpUser).Single();

                Assert.Equal(1, read.CatchUpUserId);
                Assert.Equal("catchup.user", read.CatchUpUser.Login);
            }
        }
    }
}
