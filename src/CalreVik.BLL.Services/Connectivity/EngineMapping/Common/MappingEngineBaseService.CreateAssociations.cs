/*
 * Turns cartography elements into metadata instances and queues them, with their associations, for
 * saving during a mapping run. File and column elements are looked up first in DictionnaryOfFile
 * and DictionnaryOfFileColumn, which serve as shared caches keyed by file path plus name and by
 * dotted column names. On a cache miss they are looked up in stored metadata by internal
 * identifier or by name, and CreateInstance builds them only when nothing is found. Each instance
 * passes through RegisterMetadataToBeSaved and each link through RegisterAssociationToBeSaved.
 * Separate helpers resolve a technology value list choice id, count general errors and warnings,
 * and compute a hashed composite key.
 */
namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    using Core.Collections.Fields;
    using Core.Entities.Associations;
    using Core.Entities.Meta;
    using Core.Entities.ValueLists;
    using CalreVik.Connectivity.Models.Cartography.Constants;
    using CalreVik.Framework.Helpers;
    using CalreVik.Framework.Logging;
    using Meta.CompositeKey;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    public abstract partial class MappingEngineBaseService
    {
        /// <summary>
        /// Maps a free-text schedule technology key to the id of the matching choice in the
        /// "Technology_Internal" value list, or returns null when the key is unknown or the choice
        /// does not exist.
        /// </summary>
        private long? GetTechnologyValueListChoiceId(string scheduleTechnologyKey)
        {
            string technologyValueListChoiceName = null;
            ValueListChoice scheduleTechnologyKeyValueListChoice = null;
            // Matching is exact and case-sensitive, and several technologies accept two spellings
            // (for example "SqlServer" and "Sql Server"). A null or unlisted key, such as
            // "sqlserver" in lower case, matches no case and leaves the name null.
            switch (scheduleTechnologyKey)
            {
                case "Oracle":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Oracle);
                    break;
                case "SqlServer":
                case "Sql Server":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.SqlServer);
                    break;
                case "DedicatedSqlPool":
                case "Dedicated Sql Pool":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.DedicatedSqlPool);
                    break;
                case "Snowflake":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Snowflake);
                    break;
                case "PostgreSQL":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.PostgreSQL);
                    break;
                case "DataLakeGen2":
                case "DataLake gen2":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.DataLakeGen2);
                    break;
                case "MySql":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.MySql);
                    break;
                case "BigQuery":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.BigQuery);
                    break;
                case "SAP Hana":
                case "SapHana":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.SapHana);
                    break;
                case "Starburst":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Starburst);
                    break;
                case "MariaDB":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.MariaDB);
                    break;
                case "MongoDB":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.MongoDB);
                    break;
                case "Tableau":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Tableau);
                    break;
                case "SSRS":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Ssrs);
                    break;
                case "SAPBIUnivers":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.SapBiUnivers);
                    break;
                case "SAPBIDocument":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.SapBiDocument);
                    break;
                case "SAPBIIdt":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.SapBiIdt);
                    break;
                case "Qlikview":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.QlikView);
                    break;
                case "PowerBi":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.PowerBi);
                    break;
                case "Strategy":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Strategy);
                    break;
                case "Cognos":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Cognos);
                    break;
                case "Talend":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Talend);
                    break;
                case "Stambia":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Stambia);
                    break;
                case "SSIS":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Ssis);
                    break;
                case "SAPDS":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.SapDataServices);
                    break;
                case "DBT":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Dbt);
                    break;
                case "Databricks":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Databricks);
                    break;
                case "Genio":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Genio);
                    break;
                case "ODI":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.Odi);
                    break;
                case "FlowTable":
                    technologyValueListChoiceName = EnumTools.GetName(TechnologyEnum.FlowTable);
                    break;
            }

            // The value list is read only when a technology name was resolved, so unknown keys
            // cost no lookup.
            if (!string.IsNullOrEmpty(technologyValueListChoiceName))
            {
                var technologyValueList = this._valueListService.GetByName("Technology_Internal");

                // The choice is searched by enum name inside the technology value list's id, so a
                // choice with the same name in another list is not picked up.
                scheduleTechnologyKeyValueListChoice = ValueListChoiceService.GetByName(technologyValueListChoiceName, technologyValueList.Id.Value);
            }

            // The null-conditional returns null when the choice was not found, rather than
            // failing.
            return scheduleTechnologyKeyValueListChoice?.Id;
        }
        /// <summary>
        /// Counts connectivity-level errors for the run. These are error associations with no
        /// association attached, error metadata entries with no metadata attached, and every plain
        /// error message. Entries tagged with the "ProcessingConnectivityError" message are left
        /// out.
        /// </summary>
        private int CalculateGeneralError(MappingEngineResult scheduleExecutionResult)
        {
            var scheduleExecutionProccessingError = this.ScheduleExecutionResultMessageService.GetByInternalName("ProcessingConnectivityError");

            // Example: 4 error associations, where 1 has an association and 1 carries the
            // processing message, give 2. Add 1 unattached metadata error and 3 messages, and the
            // total is 6.
            int nbConnectivityError =
                scheduleExecutionResult.ErrorAssociation.Count(e => e.Association == null && e.ScheduleExecutionResultMessageId != scheduleExecutionProccessingError.Id) +
                scheduleExecutionResult.ErrorMetadataInstance.Count(e => e.Metadata == null && e.ScheduleExecutionResultMessageId != scheduleExecutionProccessingError.Id) +
                scheduleExecutionResult.ErrorMessages.Count();
            return nbConnectivityError;
        }
        /// <summary>
        /// Mirrors CalculateGeneralError for warnings, using the warning collections and excluding
        /// entries tagged with the message whose internal name is "ProcessingConnectivtyWarn",
        /// spelled exactly as the lookup uses it.
        /// </summary>
        private int CalculateGeneralWarning(MappingEngineResult scheduleExecutionResult)
        {
            var scheduleExecutionProccessingWarning = this.ScheduleExecutionResultMessageService.GetByInternalName("ProcessingConnectivtyWarn");

            // Only warnings not attached to a specific association or metadata count, plus all
            // warning messages. The sum is the general warning total.
            int nbConnectivityWarning =
                scheduleExecutionResult.WarningScheduledAssociation.Count(e => e.Association == null && e.ScheduleExecutionResultMessageId != scheduleExecutionProccessingWarning.Id) +
                scheduleExecutionResult.WarningScheduledMetadata.Count(e => e.Metadata == null && e.ScheduleExecutionResultMessageId != scheduleExecutionProccessingWarning.Id) +
                scheduleExecutionResult.WarningMessages.Count();
            return nbConnectivityWarning;
        }
        /// <summary>
        /// Compute composite key
        /// </summary>
        public string ComputeCompositeKey(FieldValueCollection fieldValueCollection, IEnumerable<AssociationInstanceElement> instanceElements = null)
        {
            // Delegates to the composite key service with the field values and the optional
            // association instance elements. A null instanceElements is passed through unchanged.
            var computationResult = CompositeKeyComputationService.ComputeKey(fieldValueCollection, instanceElements, true);

            // On success the hashed form of the key is returned. Otherwise the joined errors are
            // logged as a warning and callers receive null, so they must handle a missing key.
            if (computationResult.ComputationSuccess) return computationResult.HashedKey;

            Logger.Warn("Error occurred while computing composite key", string.Join(Environment.NewLine, computationResult.Errors));
            return null;
        }

        /// <summary>
        /// Builds field values for a cartography element and gets or creates the matching metadata
        /// instance, then queues it for saving. sourceOrTargetMetadataInstance and linkTermination
        /// guide the database lookup, and null is passed when the element has no parent.
        /// </summary>
        protected MetadataInstance CreateInstance(MetadataInstance sourceOrTargetMetadataInstance, AssociationLinkTermination linkTermination, CalreVik.Connectivity.Models.Cartography.Elements.ICartographyElement element, MetadataType metadataType, bool addToDictionary = true)
        {
            // Get tool's field for uid
            this.ToolTechnologyFieldsDictionary.TryGetValue(metadataType.Id.Value, out var uidField);

            // uidField stays null when the metadata type has no entry in
            // ToolTechnologyFieldsDictionary, and it is passed on as is. The mapped values carry
            // the current domain, schedule execution and technology choice id.
            var fieldValueCollection = this.CartographyElementMapper.MapToFieldValueCollection(element, metadataType, this.CurrentDomain.Id, this.ScheduleExecution.Id, this.TechnologyValueListChoiceId, uidField);

            // The existing-instance search in FindMetadataInDatabase runs before
            // GetOrCreateMetadataInstance. The element's internal identifier is also supplied, so
            // an instance already stored can be reused instead of duplicated.
            var metadataInstance = this.GetOrCreateMetadataInstance(fieldValueCollection, metadataType.Id, sourceOrTargetMetadataInstance, this.FindMetadataInDatabase(sourceOrTargetMetadataInstance, linkTermination), element.InternalIdentifiant, false);

            // An empty MessageElements is attached. addToDictionary is forwarded, and every caller
            // in this file passes false.
            this.RegisterMetadataToBeSaved(metadataInstance, new CalreVik.Connectivity.Models.Cartography.Elements.MessageElements(), addToDictionary);

            return metadataInstance;
        }

        /// <summary>
        /// Links a file column to sourceOrTargetMetadataInstance, creating the file and the column
        /// if needed. cartographyElement must be a ColumnElement whose File is set.
        /// </summary>
        protected void MapFileColumnAndCreateAssociation(MetadataInstance sourceOrTargetMetadataInstance, AssociationLinkTermination linkTermination, CalreVik.Connectivity.Models.Cartography.Elements.ICartographyElement cartographyElement, string scheduleTechnologyKey)
        {
            var columnElement = cartographyElement as CalreVik.Connectivity.Models.Cartography.Elements.Databases.ColumnElement;
            var fileElement = columnElement.File;
            var currentLanguageId = this.DefaultLanguage.Id;
            // The file cache key is path and name concatenated with no separator. For example,
            // path "/data/" and name "a.csv" give "/data/a.csv", and a null path adds nothing.
            var key = fileElement.Path + fileElement.Name;
            MetadataInstance metadataInstanceFile = null;
            // On a cache miss the file is searched in stored metadata. With no internal
            // identifier, the search matches by name and then keeps only instances whose active
            // Path value equals the element's path, where a null path counts as empty. With an
            // identifier, the search goes by uid.
            if (!DictionnaryOfFile.ContainsKey(key))
            {
                var pathField = this.FieldService.GetFieldByName("Path", MetadataTypeFile);
                var pathValue = string.IsNullOrEmpty(fileElement.Path) ? string.Empty : fileElement.Path;
                var existingFile =
                    string.IsNullOrEmpty(fileElement.InternalIdentifiant) ?
                        (MetadataInstanceSearchService.GetByName(fileElement.Name, null, null, null, MetadataTypeFile).Where(m => string.CompareOrdinal(m.FieldValues.GetActiveFieldValue(pathField, currentLanguageId, true)?.Value, pathValue) == 0)).ToList() :
                        MetadataInstanceService.GetByMetadataUid(fileElement.InternalIdentifiant);
                // With no match, a new file instance is created with no parent. Otherwise the
                // first match is reused and queued for saving. Either way it is cached so later
                // columns of the same file reuse it.
                if (!existingFile.Any())
                {
                    metadataInstanceFile = CreateInstance(null, linkTermination, fileElement, MetadataTypeFile, false);
                    DictionnaryOfFile.Add(key, metadataInstanceFile);
                }
                else
                {
                    RegisterMetadataToBeSaved(existingFile[0], new CalreVik.Connectivity.Models.Cartography.Elements.MessageElements(), false);
                    DictionnaryOfFile.Add(key, existingFile[0]);
                }
            }
            metadataInstanceFile = DictionnaryOfFile[key];
            // Continuing the example, column "id" gets the key "/data/a.csv.id".
            var keyColumn = key + "." + columnElement.Name;
            MetadataInstance metadataInstanceColumn = null;
            // A column seen for the first time is created under its file, and the file-column
            // child association is registered once here. Cached columns skip both steps.
            if (!DictionnaryOfFileColumn.ContainsKey(keyColumn))
            {
                metadataInstanceColumn = CreateInstance(metadataInstanceFile, ChildLinkTermination, columnElement, MetadataTypeColumn, false);
                DictionnaryOfFileColumn.Add(keyColumn, metadataInstanceColumn);
                RegisterAssociationToBeSaved(metadataInstanceColumn, metadataInstanceFile, ChildLinkTermination);
            }
            metadataInstanceColumn = DictionnaryOfFileColumn[keyColumn];

            // The link to the source or target is registered on every call, including when file
            // and column came from the caches.
            RegisterAssociationToBeSaved(metadataInstanceColumn, sourceOrTargetMetadataInstance, linkTermination);
        }
        /// <summary>
        /// Links a column nested under a parent column to sourceOrTargetMetadataInstance, creating
        /// the file, parent column and child column as needed. cartographyElement must be a
        /// ColumnElement whose ColumnParent is set.
        /// </summary>
        protected void MapColumnColumnAndCreateAssociation(MetadataInstance sourceOrTargetMetadataInstance, AssociationLinkTermination linkTermination, CalreVik.Connectivity.Models.Cartography.Elements.ICartographyElement cartographyElement)
        {
            var columnElement = cartographyElement as CalreVik.Connectivity.Models.Cartography.Elements.Databases.ColumnElement;
            var parentcolumnElement = columnElement.ColumnParent;
            var currentLanguageId = this.DefaultLanguage.Id;

            var fileElement = columnElement.ColumnParent.File;
            var keyFile = string.Empty;
            // Without a file, the parent column is keyed by its bare name. With a file, the key is
            // widened below to file key, dot and parent name.
            var keyColumn = columnElement.ColumnParent.Name;
            MetadataInstance metadataInstanceParentColumn = null;

            // When the parent column belongs to a file, the file is resolved and cached as in
            // MapFileColumnAndCreateAssociation. The parent column is then created under it with a
            // child association.
            if (fileElement != null)
            {
                keyFile = fileElement.Path + fileElement.Name;
                MetadataInstance metadataInstanceFile = null;
                if (!DictionnaryOfFile.ContainsKey(keyFile))
                {
                    var pathField = this.FieldService.GetFieldByName("Path", MetadataTypeFile);
                    var pathValue = string.IsNullOrEmpty(fileElement.Path) ? string.Empty : fileElement.Path;
                    var existingFile =
                        string.IsNullOrEmpty(fileElement.InternalIdentifiant) ?
                            (MetadataInstanceSearchService.GetByName(fileElement.Name, null, null, null, MetadataTypeFile).Where(m => string.CompareOrdinal(m.FieldValues.GetActiveFieldValue(pathField, currentLanguageId, true)?.Value, pathValue) == 0)).ToList() :
                            MetadataInstanceService.GetByMetadataUid(fileElement.InternalIdentifiant);
                    if (!existingFile.Any())
                    {
                        metadataInstanceFile = CreateInstance(null, linkTermination, fileElement, MetadataTypeFile, false);
                        DictionnaryOfFile.Add(keyFile, metadataInstanceFile);
                    }
                    else
                    {
                        RegisterMetadataToBeSaved(existingFile[0], new CalreVik.Connectivity.Models.Cartography.Elements.MessageElements(), false);
                        DictionnaryOfFile.Add(keyFile, existingFile[0]);
                    }
                }
                // Example: file "/in/x.csv" and parent "addr" give "/in/x.csv.addr".
                keyColumn = keyFile + "." + columnElement.ColumnParent.Name;

                metadataInstanceFile = DictionnaryOfFile[keyFile];
                if (!DictionnaryOfFileColumn.ContainsKey(keyColumn))
                {
                    metadataInstanceParentColumn = CreateInstance(metadataInstanceFile, ChildLinkTermination, columnElement.ColumnParent, MetadataTypeColumn, false);
                    DictionnaryOfFileColumn.Add(keyColumn, metadataInstanceParentColumn);
                    RegisterAssociationToBeSaved(metadataInstanceParentColumn, metadataInstanceFile, ChildLinkTermination);
                }
            }
            // This branch runs only when the parent column is still uncached. That happens when it
            // has no file, because the file branch above always fills the key. The parent is then
            // searched as a column by uid or by name and Name field, and created with no parent
            // when none is found.
            if (!DictionnaryOfFileColumn.ContainsKey(keyColumn))
            {
                var uidField = this.FieldService.GetFieldByName("Name", MetadataTypeColumn);
                var uidValue = parentcolumnElement.Name;
                var existingFile =
                    string.IsNullOrEmpty(parentcolumnElement.InternalIdentifiant) ?
                        (MetadataInstanceSearchService.GetByName(parentcolumnElement.Name, null, null, null, MetadataTypeColumn).Where(m => string.CompareOrdinal(m.FieldValues.GetActiveFieldValue(uidField, currentLanguageId, true)?.Value, uidValue) == 0)).ToList() :
                        MetadataInstanceService.GetByMetadataUid(parentcolumnElement.InternalIdentifiant);
                if (!existingFile.Any())
                {
                    metadataInstanceParentColumn = CreateInstance(null, linkTermination, parentcolumnElement, MetadataTypeColumn, false);
                    DictionnaryOfFileColumn.Add(keyColumn, metadataInstanceParentColumn);
                }
                else
                {
                    RegisterMetadataToBeSaved(existingFile[0], new CalreVik.Connectivity.Models.Cartography.Elements.MessageElements(), false);
                    DictionnaryOfFileColumn.Add(keyColumn, existingFile[0]);
                }
            }
            metadataInstanceParentColumn = DictionnaryOfFileColumn[keyColumn];

            // The child key extends the parent key, for example "/in/x.csv.addr.city", or
            // "addr.city" when there is no file.
            var keyChildColumn = keyColumn + "." + columnElement.Name;
            MetadataInstance metadataInstanceColumn = null;
            // A new child column is created under the parent column, and its child association is
            // registered once.
            if (!DictionnaryOfFileColumn.ContainsKey(keyChildColumn))
            {
                metadataInstanceColumn = CreateInstance(metadataInstanceParentColumn, ChildLinkTermination, columnElement, MetadataTypeColumn, false);
                DictionnaryOfFileColumn.Add(keyChildColumn, metadataInstanceColumn);
                RegisterAssociationToBeSaved(metadataInstanceColumn, metadataInstanceParentColumn, ChildLinkTermination);
            }
            metadataInstanceColumn = DictionnaryOfFileColumn[keyChildColumn];

            // As with plain file columns, the source or target link is registered on every call.
            RegisterAssociationToBeSaved(metadataInstanceColumn, sourceOrTargetMetadataInstance, linkTermination);
        }
        /// <summary>
        /// Links a file element directly to sourceOrTargetMetadataInstance, resolving or creating
        /// the file instance once per cache key. cartographyElement must be a FileElement.
        /// </summary>
        protected void MapFileAndCreateAssociation(MetadataInstance sourceOrTargetMetadataInstance, AssociationLinkTermination linkTermination, CalreVik.Connectivity.Models.Cartography.Elements.ICartographyElement cartographyElement)
        {
            var fileElement = cartographyElement as CalreVik.Connectivity.Models.Cartography.Elements.ETL.FileElement;
            var pathField = this.FieldService.GetFieldByName("Path", MetadataTypeFile);
            // The language id comes from LanguageService here, whereas the column methods use
            // DefaultLanguage.Id.
            var currentLanguageId = this.LanguageService.GetDefaultLanguageId();
            var key = fileElement.Path + fileElement.Name;
            MetadataInstance metadataInstanceFile = null;
            // Holding LockAddSuccessFileMetadataInstance makes the cache check, the
            // stored-metadata search and the Add one step for callers that take the same lock.
            // Without it, two of those callers could both miss the key, and the second Add would
            // throw on the duplicate key.
            lock (LockAddSuccessFileMetadataInstance)
            {
                if (!DictionnaryOfFile.ContainsKey(key))
                {
                    var pathValue = string.IsNullOrEmpty(fileElement.Path) ? string.Empty : fileElement.Path;
                    // The search and cache key follow the same rules as in
                    // MapFileColumnAndCreateAssociation: path plus name, with a uid search when an
                    // internal identifier is present.
                    var existingFile =
                        string.IsNullOrEmpty(fileElement.InternalIdentifiant) ?
                            (MetadataInstanceSearchService.GetByName(fileElement.Name, null, null, null, MetadataTypeFile).Where(m => string.CompareOrdinal(m.FieldValues.GetActiveFieldValue(pathField, currentLanguageId, false).Value, pathValue) == 0)).ToList() :
                            MetadataInstanceService.GetByMetadataUid(fileElement.InternalIdentifiant);
                    if (!existingFile.Any())
                    {
                        metadataInstanceFile = CreateInstance(null, linkTermination, fileElement, MetadataTypeFile, false);
                        DictionnaryOfFile.Add(key, metadataInstanceFile);
                    }
                    else
                    {
                        RegisterMetadataToBeSaved(existingFile[0], new CalreVik.Connectivity.Models.Cartography.Elements.MessageElements(), false);
                        DictionnaryOfFile.Add(key, existingFile[0]);
                    }
                }
            }
            // The cached instance is read after the lock is released. The key is guaranteed
            // present because the block above adds it whenever it was missing.
            metadataInstanceFile = DictionnaryOfFile[key];

            // Every call registers the file's link to the source or target with the given
            // termination, even when the file was cached.
            RegisterAssociationToBeSaved(metadataInstanceFile, sourceOrTargetMetadataInstance, linkTermination);
        }
    }
}
