/*
 * Loads the reference data the mapping engine needs for one schedule execution and resets the
 * state kept between runs. Prepare first calls PrepareProperties. That method looks up metadata
 * types, fields and association link terminations by fixed names, builds the table from
 * cartography element types to metadata types, and creates empty per-run dictionaries. Prepare
 * then loads the execution, its schedule, domain, default language and acting user, plus the
 * metadata ids and association instances already recorded for the schedule. It ends by caching
 * parent-child association definitions for the database hierarchy and clearing collections left
 * from an earlier run, with every result stored in members of the partial class.
 */
using LightInject;
using CalreVik.BLL.Core.Entities;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.Connectivity.Common;
using CalreVik.Connectivity.Models;
using CalreVik.Connectivity.Models.Cartography;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.Extensions;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    public abstract partial class MappingEngineBaseService
    {
        #region Methods

        /// <summary>
        /// Steps run in dependency order. The execution supplies the schedule id and user id, and
        /// the schedule supplies the domain id and the id used to load prior results. Calling it
        /// again for another execution replaces or clears the per-run members instead of adding to
        /// them.
        /// </summary>
        public virtual void Prepare(long scheduleExecutionId, string scheduleTechnologyKey)
        {
            // A new dictionary on each call, so association definitions cached during an earlier
            // execution are not carried into this one.
            tsdAssociationDefinition = new ThreadSafeDictionary<string, AssociationDefinition>();

            // Runs first because the metadata type members and CommonElementTypeByMetadataType it
            // fills are read by the parent-child lookups below and by the semantic layer lookup at
            // the end.
            PrepareProperties(scheduleTechnologyKey);

            ScheduleExecution = ScheduleExecutionService.GetById(scheduleExecutionId);

            #region Schedule

            // The schedule id comes from the execution loaded just above, so these two fetches
            // cannot be swapped.
            Schedule = ScheduleService.GetById(ScheduleExecution.ScheduleId.GetValueOrThrow());

            // CurrentDomain is assigned only when the schedule has a domain. Otherwise it is
            // reset to null.
            if (Schedule.DomainId.HasValue)
            {
                Logger.Trace($"Current domain for the schedule was null, schedule id is equal to {Schedule.Id}");
                CurrentDomain = DomainService.GetById(Schedule.DomainId.Value);
            }
            else
            {
                CurrentDomain = null;
            }
            #endregion

            DefaultLanguage = LanguageService.GetDefaultLanguage();

            // The acting user is taken from the execution, not from the schedule.
            ActingUser = UserService.GetById(ScheduleExecution.UserId.GetValueOrThrow("Impossible to retrieve user with null ID"));

            #region Schedule metadata instance

            // Ids of metadata instances already produced for this schedule by results not marked
            // deleted. ToList fixes the set at this point, so later reads all see the same
            // snapshot.
            ScheduleMetadataInstanceId = ScheduleExecutionResultService.GetAllMetadataIdByScheduleAndScheduleExecutionResultStatusNotDeleted(Schedule.Id.GetValueOrThrow()).ToList();

            ScheduleAssociationInstances = ScheduleExecutionResultService.GetAllAssociationsByScheduleAndScheduleExecutionResultStatusNotDeleted(Schedule.Id.GetValueOrThrow()).ToList();


            // Attaching each element's definition here lets later code read ElementDefinition
            // straight from the prior association instances. Each element triggers its own GetById
            // call, even when several elements share a definition id.
            foreach (AssociationInstanceElement associationInstanceElement in ScheduleAssociationInstances.SelectMany(associationInstance => associationInstance.InstanceElements))
            {
                associationInstanceElement.ElementDefinition = AssociationElementDefinitionService.GetById(associationInstanceElement.AssociationElementDefinitionId.GetValueOrThrow());
            }
            #endregion

            // Per-run buckets of metadata instances keyed by instance id. They are recreated
            // rather than cleared, so nothing from an earlier execution survives.
            _updatedMetadataInstances = new Dictionary<long?, MetadataInstance>();
            _notChangedMetadataInstances = new Dictionary<long?, MetadataInstance>();
            _parentChildAssociationDefinitions = new Dictionary<string, AssociationDefinition>();

            #region MetadataTypeDatabase-MetadataTypeSchema

            // Keys join the parent and child metadata type ids with '@'; for example, database id
            // 3 and schema id 7 give "3@7". Lookups must build the key in the same parent-first
            // order, and Dictionary.Add throws if two pairs produce the same key.
            string key = MetadataTypeDatabase.Id.ToString() + "@" + MetadataTypeSchema.Id.ToString();
            _parentChildAssociationDefinitions.Add(
                key, AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(MetadataTypeDatabase, MetadataTypeSchema, true));

            #endregion

            #region MetadataTypeSchema-MetadataTypeTable

            // The schema is the parent of tables, views and synonyms, and each of those three is
            // in turn the parent of columns, giving seven cached pairs in total.
            key = MetadataTypeSchema.Id.ToString() + "@" + MetadataTypeTable.Id.ToString();
            _parentChildAssociationDefinitions.Add(
                key, AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(MetadataTypeSchema, MetadataTypeTable, true));

            #endregion

            #region MetadataTypeSchema-MetadataTypeView

            key = MetadataTypeSchema.Id.ToString() + "@" + MetadataTypeView.Id.ToString();
            _parentChildAssociationDefinitions.Add(
                key, AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(MetadataTypeSchema, MetadataTypeView, true));

            #endregion

            #region MetadataTypeSchema-MetadataTypeSynonym

            key = MetadataTypeSchema.Id.ToString() + "@" + MetadataTypeSynonym.Id.ToString();
            _parentChildAssociationDefinitions.Add(
                key, AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(MetadataTypeSchema, MetadataTypeSynonym, true));

            #endregion

            #region MetadataTypeTable-MetadataTypeColumn

            key = MetadataTypeTable.Id.ToString() + "@" + MetadataTypeColumn.Id.ToString();
            _parentChildAssociationDefinitions.Add(
                key, AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(MetadataTypeTable, MetadataTypeColumn, true));

            #endregion

            #region MetadataTypeView-MetadataTypeColumn

            key = MetadataTypeView.Id.ToString() + "@" + MetadataTypeColumn.Id.ToString();
            _parentChildAssociationDefinitions.Add(
                key, AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(MetadataTypeView, MetadataTypeColumn, true));

            #endregion

            #region MetadataTypeSynonym-MetadataTypeColumn

            key = MetadataTypeSynonym.Id.ToString() + "@" + MetadataTypeColumn.Id.ToString();
            _parentChildAssociationDefinitions.Add(
                key, AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(MetadataTypeSynonym, MetadataTypeColumn, true));

            #endregion

            // These collections are cleared in place, not recreated, so they must already exist
            // before the first call or Clear throws.
            DictionnaryOfFile.Clear();
            DictionnaryOfFileColumn.Clear();
            // Resolved through the element-type table, so the entries for SemanticLayerElement and
            // SemanticLayerObjectElement must be present or the indexer throws
            // KeyNotFoundException.
            AssociationDefinitionSemanticLayerToSemanticLayerObject = GetAssociationDefinition(CommonElementTypeByMetadataType[typeof(SemanticLayerElement)],
                CommonElementTypeByMetadataType[typeof(SemanticLayerObjectElement)]);
            TreatedCartographyElement.Clear();

        }

        /// <summary>
        /// The names must match the stored metadata types exactly: 'View', 'Schema' and 'Package'
        /// are singular, while 'Tables', 'Columns' and 'Files' are plural.
        /// </summary>
        private void PrepareProperties(string scheduleTechnologyKey)
        {
            ScheduleTechnologyKey = scheduleTechnologyKey;
            MetadataTypeColumn = MetadataTypeService.GetByName("Columns");
            MetadataTypeTable = MetadataTypeService.GetByName("Tables");
            MetadataTypeView = MetadataTypeService.GetByName("View");
            MetadataTypeSynonym = MetadataTypeService.GetByName("Synonyms");
            MetadataTypeSchema = MetadataTypeService.GetByName("Schema");
            MetadataTypeDatabase = MetadataTypeService.GetByName("Bases");
            MetadataTypeFile = MetadataTypeService.GetByName("Files");
            MetadataTypeFunction = MetadataTypeService.GetByName("Function");
            MetadataTypeStoredProcedure = MetadataTypeService.GetByName("StoredProcedure");
            MetadataTypeStreams = MetadataTypeService.GetByName("Streams");
            MetadataTypeTasks = MetadataTypeService.GetByName("Tasks");
            MetadataTypeProject = MetadataTypeService.GetByName("Projects");
            MetadataTypePackage = MetadataTypeService.GetByName("Package");
            MetadataTypeTreatment = MetadataTypeService.GetByName("Treatments");
            MetadataTypeTranformation = MetadataTypeService.GetByName("Transformations");
            MetadataTypeObject = MetadataTypeService.GetByName("Objects");
            MetadataTypeSemanticLayer = MetadataTypeService.GetByName("SemanticLayer");

            ObjectUidField = FieldService.GetFieldByName("Uid", MetadataTypeObject);
            ObjectQualificationField = FieldService.GetFieldByName("Qualification", MetadataTypeObject);

            SemanticLayerUidField = FieldService.GetFieldByName("Uid", MetadataTypeSemanticLayer);
            SemanticLayerNameField = FieldService.GetFieldByName("Name", MetadataTypeSemanticLayer);

            // One ToolTechnology field per metadata type, keyed by its MetadataTypeId.
            // ToDictionary throws if two such fields share a metadata type, and .Value throws for
            // a field whose MetadataTypeId is null.
            ToolTechnologyFieldsDictionary = FieldService.GetByInternalName("ToolTechnology").ToDictionary(f => f.MetadataTypeId.Value);
            // Derived from the same technology key just stored in ScheduleTechnologyKey.
            TechnologyValueListChoiceId = GetTechnologyValueListChoiceId(scheduleTechnologyKey);

            // Fields are looked up per metadata type, so the same name, such as 'Name', resolves
            // to a different field for databases, schemas, tables, views, synonyms and columns.
            DatabaseNameField = FieldService.GetFieldByName("Name", MetadataTypeDatabase);
            DatabaseTechnologyField = FieldService.GetFieldByName("Technology", MetadataTypeDatabase, true);
            DatabaseToolsTechnologyField = FieldService.GetFieldByName("ToolTechnology", MetadataTypeDatabase);
            DatabaseUserField = FieldService.GetFieldByName("User", MetadataTypeDatabase);
            SchemaNameField = FieldService.GetFieldByName("Name", MetadataTypeSchema);
            TableNameField = FieldService.GetFieldByName("Name", MetadataTypeTable);
            ViewNameField = FieldService.GetFieldByName("Name", MetadataTypeView);
            SynonymNameField = FieldService.GetFieldByName("Name", MetadataTypeSynonym);

            ColumnNameField = FieldService.GetFieldByName("Name", MetadataTypeColumn);
            // Maps each cartography element class to the metadata type it is stored as. Several
            // entries repeat names already resolved above, and each entry makes its own GetByName
            // call. The ETL FileElement is written with its full namespace so this entry refers to
            // that class.
            CommonElementTypeByMetadataType = new Dictionary<Type, MetadataType>{
                { typeof(DBServerElement), MetadataTypeService.GetByName("Servers") },
                { typeof(ContainerElement), MetadataTypeService.GetByName("Containers") },
                { typeof(DatabaseElement), MetadataTypeService.GetByName("Bases")},
                { typeof(SchemaElement), MetadataTypeService.GetByName("Schema")},
                { typeof(TableElement), MetadataTypeService.GetByName("Tables")},
                { typeof(ViewElement), MetadataTypeService.GetByName("View")},
                { typeof(ColumnElement), MetadataTypeService.GetByName("Columns")},
                { typeof(SynonymElement), MetadataTypeService.GetByName("Synonyms")},
                { typeof(FunctionElement), MetadataTypeService.GetByName("Function")},
                { typeof(StoredProcedureElement), MetadataTypeService.GetByName("StoredProcedure")},
                { typeof(StreamElement), MetadataTypeService.GetByName("Streams")},
                { typeof(TasksElement), MetadataTypeService.GetByName("Tasks")},
                { typeof(DataProductElement), MetadataTypeService.GetByName("DataProduct")},


                { typeof(ParameterElement), MetadataTypeService.GetByName("Parameters")},
                { typeof(ProjectElement), MetadataTypeService.GetByName("Projects")},
                { typeof(TreatmentElement), MetadataTypeService.GetByName("Treatments")},
                { typeof(PackageElement), MetadataTypeService.GetByName("Package")},
                { typeof(TransformationElement), MetadataTypeService.GetByName("Transformations")},
                { typeof(DatasetElement), MetadataTypeService.GetByName("Dataset")},
                { typeof(CalreVik.Connectivity.Models.Cartography.Elements.ETL.FileElement), MetadataTypeService.GetByName("Files")},

                { typeof(SemanticLayerElement), MetadataTypeService.GetByName("SemanticLayer")},
                { typeof(SemanticLayerObjectElement), MetadataTypeService.GetByName("Objects")},
                { typeof(DocumentElement), MetadataTypeService.GetByName("Documents")},
                { typeof(QueryElement), MetadataTypeService.GetByName("Querys")},
                { typeof(WorksheetElement), MetadataTypeService.GetByName("Sheets")},
                { typeof(DashboardElement), MetadataTypeService.GetByName("Dashboard")},
            };
            // One inner dictionary per mapped metadata type, keyed by type id with a null id
            // turned into 0, so instances can be grouped by type and then found by a string
            // composite key. Add throws if two mapped types share an id.
            MetadataIDdOfCompositeKeyOfMetadataInstanceDictionary = new Dictionary<long?, Dictionary<string, MetadataInstance>>();
            foreach (MetadataType metadataType in CommonElementTypeByMetadataType.Values)
            {
                MetadataIDdOfCompositeKeyOfMetadataInstanceDictionary.Add(metadataType.Id.GetValueOrDefault(), new Dictionary<string, MetadataInstance>());
            }
            // Starts with no inner dictionaries, unlike the metadata dictionary above.
            AssociationDefinitionIDdOfCompositeKeyOfAssociationInstanceDictionary = new Dictionary<long?, Dictionary<string, AssociationInstance>>();

            // Pairs each cartography element with a metadata instance, using the element objects
            // themselves as keys.
            CartographyElementForAnalyze = new Dictionary<ICartographyElement, MetadataInstance>();

            // A fresh result object on each call, so results from a previous execution are not
            // mixed in.
            MappingEngineResult = new MappingEngineResult();

            // The four link terminations are resolved by name once per call and kept in members.
            TargetLinkTermination = AssociationLinkTerminationService.GetByName("Target");
            SourceLinkTermination = AssociationLinkTerminationService.GetByName("Source");
            ParentLinkTermination = AssociationLinkTerminationService.GetByName("Parent");
            ChildLinkTermination = AssociationLinkTerminationService.GetByName("Child");


        }
        #endregion

    }
}
