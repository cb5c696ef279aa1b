/*
 * Runs the database routines against a fresh PostgreSQL database with the schema applied. xUnit
 * creates a new instance per test, so each test gets its own database and seed data. The
 * constructor inserts two languages, a user, one metadata type with a translated Name field (id 1)
 * and a DomainId field (id 2), and five instances. It then builds the type's instance list with
 * ListInstanceCreateMetadataTypes. Tests that add fields or change values rerun the matching list
 * routine before reading the list back through List, which calls GetListInstance.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CalreVik.BLL.Core.Entities.DynamicGrid;
using CalreVik.BLL.Core.Entities.FullTextSearch;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.Framework.Consts;
using CalreVik.Framework.Criteria.SortCriteria;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using CalreVik.Framework.FullTextSearch;
using Xunit;

namespace CalreVik.Tests.Database
{
    /// <summary>
    /// The routines of the database, called as the services call them: through
    /// StoredProcedureExecutionService with the caller's parameter object. Five instances of one
    /// type, named in English and French, three in domain 1 and two in domain 2.
    /// </summary>
    public class RoutineTests : System.IDisposable
    {
        /// <summary>
        /// Created and schema-applied once per test instance, and dropped in Dispose.
        /// </summary>
        private readonly PostgreSqlDatabase _database = new PostgreSqlDatabase(applySchema: true);
        private readonly StoredProcedureExecutionService _service = new StoredProcedureExecutionService();

        public RoutineTests()
        {
            // The literal ids used here and in the tests depend on the identity columns of the
            // fresh database starting at 1. Instance g is named "Customer table g" in language 1
            // and "Table client g" in language 2. Its DomainId value is 1 for g up to 3 and 2 for
            // instances 4 and 5.
            _database.Execute(@"
INSERT INTO parameter.""Languages"" (""EnglishName"",""NativeName"",""LCID"",""ISOName"",""IsDefault"") VALUES ('English','English',1033,'en',true),('French','Français',1036,'fr',false);
INSERT INTO security.""Users"" (""DefaultLanguageId"",""FirstName"",""LastName"",""AccountEnabled"") VALUES (1,'Ada','Admin',true);
INSERT INTO metadata.""MetadataFamilies"" (""InternalName"") VALUES ('Functional');
INSERT INTO metadata.""MetadataCategories"" (""MetadataFamilyId"",""InternalName"") VALUES (1,'Tables');
INSERT INTO metadata.""MetadataTypes"" (""MetadataCategoryId"",""InternalName"",""ShowInPortalMenu"",""AllowComments"",""IsReferenceData"",""EnableRanking"",""UsedForAiSearch"",""UsedForDataMarketplace"",""DetectedByBrowserExtension"",""ShowCreationUserInList"",""ShowCreationTimeInList"",""ShowUpdateUserInList"",""ShowUpdateTimeInList"")
  VALUES (1,'Table',true,false,false,false,false,false,false,true,true,true,true);
INSERT INTO parameter.""DataTypes"" (""InternalName"",""InternalDataType"") VALUES ('String',false),('LongInteger',false);
INSERT INTO metadata.""FieldCategories"" (""InternalName"") VALUES ('General');
INSERT INTO metadata.""Fields"" (""DataTypeId"",""MetadataTypeId"",""FieldCategoryId"",""InternalName"",""IsTranslated"",""InsertOnly"",""IsEditable"",""IsMandatory"",""EnableInitialValueUsage"",""RefreshInitialValueOnUpdate"",""IsPartOfCompositeKey"",""RequireExtendedEdition"",""DisplayInList"",""IsMainLabel"",""DisplayInAssociation"",""ApplyAutoComplete"")
  VALUES (1,1,1,'Name',true,false,true,true,false,false,true,false,true,true,false,false),(2,1,1,'DomainId',false,false,true,true,false,false,false,false,true,false,false,false);
INSERT INTO metadata.""Metadata"" (""MetadataTypeId"",""CreationTime"",""CreationUserId"") SELECT 1, localtimestamp, 1 FROM generate_series(1,5);
INSERT INTO metadata.""FieldValues"" (""FieldId"",""MetadataId"",""LanguageId"",""Value"",""CreationTime"",""CreationUserId"",""IsIndexed"")
  SELECT 1, g, l, CASE l WHEN 1 THEN 'Customer table ' ELSE 'Table client ' END || g, localtimestamp, 1, false FROM generate_series(1,5) g, generate_series(1,2) l;
INSERT INTO metadata.""FieldValues"" (""FieldId"",""MetadataId"",""Value"",""CreationTime"",""CreationUserId"",""IsIndexed"")
  SELECT 2, g, CASE WHEN g <= 3 THEN '1' ELSE '2' END, localtimestamp, 1, false FROM generate_series(1,5) g;");
            // Builds the list for type 1 from the rows above; the List helper reads from it.
            Execute(StoredProcedureKeys.ListInstanceCreateMetadataTypes, StoredProcedureParameterKeys.MetadataTypesIdsJson,
                new MetadataTypesParameters { MetadataTypeIds = new List<long> { 1 } });
        }

        public void Dispose() => _database.Dispose();

        /// <summary>
        /// Every call gets a new context instance from the database's provider, with a timeout of
        /// 30.
        /// </summary>
        private StoredProcedureInformations Informations(string schema, string procedure, string parameterName, ISerializableParameter parameter) => new()
        {
            Schema = schema,
            StoredProcedure = procedure,
            ParameterName = parameterName,
            JsonParameter = parameter,
            Timeout = 30,
            DbContext = _database.ContextProvider.GetContextInstance<CalreVik7Entities>(),
        };

        private void Execute(string procedure, string parameterName, ISerializableParameter parameter)
            => _service.Execute(Informations("report", procedure, parameterName, parameter));

        /// <summary>
        /// Lists type 1 in the given language, restricted to the given domains, each paired with
        /// role 1. With no domain ids, the security filters are empty and nothing is listed. A null
        /// grid leaves out sorting and paging, and [0] is the first result table.
        /// </summary>
        private DataTable List(long languageId, FilterDTO grid, params long[] domainIds)
        {
            var parameters = new MetadataInstanceListParameters(null, null)
            {
                MetadataTypeId = 1,
                LanguageId = languageId,
                SecurityFilters = domainIds.Select(d => new SecurityFilter { DomainId = d, RoleIds = new List<long> { 1 } }).ToList(),
            };
            if (grid != null)
            {
                parameters.LoadGridParameters(grid);
            }
            return _service.SimpleExecute(Informations("report", StoredProcedureKeys.GetListInstance, StoredProcedureParameterKeys.InputIdsJson, parameters))[0];
        }

        [Fact]
        public void The_instance_list_of_the_selected_instances_is_sorted_and_paged_in_the_asked_language()
        {
            var grid = new FilterDTO
            {
                Skip = 1,
                Take = 1,
                MetadataInstanceIds = new List<long> { 1, 2, 3, 4 },
                Sort = new TelerikSort { Sorts = new List<SortCriteria> { new() { Field = "[\"Name\"]", Dir = "desc" } } },
            };

            // Instances 1 to 4 are requested, but the domain 1 filter keeps only 1 to 3. Their
            // French names sorted descending are client 3, 2, 1, and skipping one and taking one
            // leaves Table client 2. TotalRows_Internal counts the 3 rows before paging.
            var page = List(2, grid, 1);

            var row = Assert.Single(page.Rows.Cast<DataRow>());
            Assert.Equal("Table client 2", row["Name"]);
            Assert.Equal(2L, row["MetadataId"]);
            Assert.Equal(3L, row["TotalRows_Internal"]);
        }

        [Fact]
        public void Instances_of_domains_outside_the_security_filters_are_not_listed()
        {
            // Domain 2 holds instances 4 and 5 only.
            var list = List(1, null, 2);

            Assert.Equal(new long[] { 4, 5 }, list.Rows.Cast<DataRow>().Select(r => (long)r["MetadataId"]));
            Assert.Empty(List(1, null).Rows);
        }

        [Fact]
        public void Full_text_search_finds_a_field_value_of_the_language()
        {
            // The search relies on this call, made with an empty parameter object, to fill the
            // computed value it then matches.
            _service.Execute(Informations("metadata", StoredProcedureKeys.FillFullTextComputedValue, StoredProcedureParameterKeys.FieldValueIdsJson,
                new FullTextFieldValueListParameters()));
            var parameters = new FullTextSearchListParameters
            {
                SearchString = "client 3",
                LanguageId = 2,
                SecurityFilter = new List<SecurityFilter> { new() { DomainId = 1 } },
            };

            // Only the French name of instance 3 contains "client 3"; the English names never
            // contain "client".
            var found = _service.SimpleExecute(Informations("metadata", StoredProcedureKeys.FullTextSearchInstance, StoredProcedureParameterKeys.Parameters, parameters))[0];

            var row = Assert.Single(found.Rows.Cast<DataRow>());
            Assert.Equal(3L, row["MetadataId"]);
            Assert.Equal("Table client 3", row["FullTextComputedValue"]);
            Assert.Equal("Name", row["InternalName"]);
            Assert.Equal(1L, row["DomainId"]);
        }

        [Fact]
        public void A_predefined_list_column_shows_the_labels_of_the_chosen_values_in_their_order()
        {
            // In this fresh database the new data type, value list and field get id 3, and the
            // choices get ids 1 (high, order 2) and 2 (low, order 1). Instance 2 stores both
            // choice ids as [1;2].
            _database.Execute(@"
INSERT INTO parameter.""DataTypes"" (""InternalName"",""InternalDataType"") VALUES ('PredefinedList',false);
INSERT INTO metadata.""ValueLists"" (""InternalName"",""UserCanAddValues"",""CreationUserId"",""IsProtected"",""IsPictureList"") VALUES ('Sensitivity',false,1,false,false);
INSERT INTO metadata.""ValueListChoices"" (""ValueListId"",""InternalName"",""IsDefault"",""IsTranslatable"",""DisplayOrder"",""CreationUserId"") VALUES (1,'high',false,false,2,1),(1,'low',false,false,1,1);
INSERT INTO metadata.""Fields"" (""DataTypeId"",""MetadataTypeId"",""FieldCategoryId"",""InternalName"",""IsTranslated"",""InsertOnly"",""IsEditable"",""IsMandatory"",""EnableInitialValueUsage"",""RefreshInitialValueOnUpdate"",""IsPartOfCompositeKey"",""RequireExtendedEdition"",""DisplayInList"",""IsMainLabel"",""DisplayInAssociation"",""ApplyAutoComplete"")
  VALUES (3,1,1,'Sensitivity',false,false,true,false,false,false,false,false,true,false,false,false);
INSERT INTO metadata.""FieldValues"" (""FieldId"",""MetadataId"",""Value"",""CreationTime"",""CreationUserId"",""IsIndexed"") VALUES (3,2,'[1;2]',localtimestamp,1,false);");

            // A field added after the list was built gets its column only once
            // ListInstanceCreateFields has run for it.
            Execute(StoredProcedureKeys.ListInstanceCreateFields, StoredProcedureParameterKeys.FieldIdsJson, new FieldsChangesParameters { FieldIds = new List<long> { 3 } });

            // The stored value lists high first, yet the labels come out in DisplayOrder: low (1)
            // before high (2).
            Assert.Equal("low, high", List(1, null, 1).Rows.Cast<DataRow>().Single(r => (long)r["MetadataId"] == 2)["Sensitivity"]);
        }

        [Fact]
        public void A_field_added_to_the_type_gets_its_column_and_follows_its_values()
        {
            _database.Execute(@"
INSERT INTO metadata.""Fields"" (""DataTypeId"",""MetadataTypeId"",""FieldCategoryId"",""InternalName"",""IsTranslated"",""InsertOnly"",""IsEditable"",""IsMandatory"",""EnableInitialValueUsage"",""RefreshInitialValueOnUpdate"",""IsPartOfCompositeKey"",""RequireExtendedEdition"",""DisplayInList"",""IsMainLabel"",""DisplayInAssociation"",""ApplyAutoComplete"")
  VALUES (1,1,1,'Owner',false,false,true,false,false,false,false,false,true,false,false,false);
INSERT INTO metadata.""FieldValues"" (""FieldId"",""MetadataId"",""Value"",""CreationTime"",""CreationUserId"",""IsIndexed"") VALUES (3,2,'Bob',localtimestamp,1,false);");

            Execute(StoredProcedureKeys.ListInstanceCreateFields, StoredProcedureParameterKeys.FieldIdsJson, new FieldsChangesParameters { FieldIds = new List<long> { 3 } });
            Assert.Equal("Bob", List(1, null, 1).Rows.Cast<DataRow>().Single(r => (long)r["MetadataId"] == 2)["Owner"]);

            _database.Execute(@"UPDATE metadata.""FieldValues"" SET ""Value"" = 'Eve' WHERE ""FieldId"" = 3;
UPDATE metadata.""Metadata"" SET ""DeleteTime"" = localtimestamp WHERE ""MetadataId"" = 1;");
            // The value change and the soft delete of instance 1 were made in plain SQL;
            // ListInstanceChangeFieldValues is then run for both touched instances before the list
            // is read again.
            Execute(StoredProcedureKeys.ListInstanceChangeFieldValues, StoredProcedureParameterKeys.MetadataIdsJson, new FieldValuesChangesParameters { MetadataIds = new List<long> { 1, 2 } });

            var rows = List(1, null, 1).Rows.Cast<DataRow>().ToList();
            // Instance 1, now deleted, has left domain 1's list, which leaves instances 2 and 3,
            // and the first row shows the updated Owner value.
            Assert.Equal(new long[] { 2, 3 }, rows.Select(r => (long)r["MetadataId"]));
            Assert.Equal("Eve", rows[0]["Owner"]);
        }
    }
}
