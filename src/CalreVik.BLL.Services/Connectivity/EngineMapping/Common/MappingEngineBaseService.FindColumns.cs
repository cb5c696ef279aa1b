/*
 * Resolves a column reference from parsed SQL to the metadata instances that stand for it. It
 * walks from the column up to its database and then back down through a tree of mapping elements
 * keyed by upper-case names. FindColumn only projects the private search's results to their
 * instances. A table's column children are filled on first use, from the database or else from
 * associations added earlier in the run, and later lookups reuse them. Misses are logged with a
 * dotted trace of how far the walk got, and exceptions become warnings on the shared
 * MappingEngineResult; both give null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Framework.Helpers;
using SQLParser;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    public abstract partial class MappingEngineBaseService
    {
        #region Static
        /// <summary>
        /// Shared by all subclasses; the search below writes caught exceptions to it at error
        /// level.
        /// </summary>
        protected static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        private static readonly Stopwatch EngineMappingTimer = new Stopwatch();
        private static readonly Stopwatch EngineSavingTimer = new Stopwatch();
        #endregion

        #region Public

        public enum MappingEngineType
        {
            Bdd = 0,
            Etl = 1,
            Restitution = 2,
            DataService = 3
        }

        public enum FoundResult
        {
            NotFoundInstance = 0,
            FoundOneInstance = 1,
            FoundMultipleInstance = 2
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gives null whenever the search gives null, which covers every miss and every caught
        /// exception; an empty list is possible when a star table or an expression yields no
        /// columns.
        /// </summary>
        public IList<Core.Entities.Meta.MetadataInstance> FindColumn(ICartographyElement cartographyElement,
            Core.Entities.Meta.MetadataInstance metadataInstance,
            bool searchInScheduleLocalList = true,
            TableElementBase viewParent = null)
        {
            //En commun BDD - ETL

            var result = FindColumnElementForEngineMapping(cartographyElement, metadataInstance, searchInScheduleLocalList, viewParent);
            return result?.Select(ce => ce.Instance).ToList();

        }


        /// <summary>
        /// Tries each matching database instance in turn and returns from the first one where the
        /// table resolves and the column step returns; a plain-name miss without a parent view only
        /// logs and moves to the next database instance.
        /// </summary>
        private IList<ElementForEngineMapping.FinalElementForEngineMapping> FindColumnElementForEngineMapping(ICartographyElement cartographyElement,
            Core.Entities.Meta.MetadataInstance metadataInstance,
            bool searchInScheduleLocalList = true,
            TableElementBase viewParent = null)
        {
            // A non-column element makes columnElement null, so the null-conditional chain leaves
            // every ancestor null and FindInstance receives a null database.
            var columnElement = cartographyElement as ColumnElement;
            try
            {
                var tableElement = columnElement?.TableOrView;
                var schemaElement = tableElement?.Schema;
                var databaseElement = schemaElement?.Database;
                var technology = databaseElement?.Technology;

                // Trace text used only in log messages, e.g. database SALES on technology X gives
                // "SALES(X)"; later steps append schema, table and column with dots.
                var valueTtracking = databaseElement?.Name + "(" + technology + ")";

                var value = valueTtracking;

                // More than one database instance can match, hence the loop below.
                List<DatabaseElementForEngineMapping> databaseInstance = FindInstance(this.DatabaseNameField, databaseElement);

                // Declared outside the loop, so a node set while trying one database instance
                // stays until a later instance overwrites it.
                ElementForEngineMapping.ElementForEngineMapping currentSchemaNamespace = null;
                ElementForEngineMapping.ElementForEngineMapping currentSchemaTable = null;

                if (databaseInstance != null && databaseInstance.Any())
                {
                    foreach (var databaseInstanceMetadataInstance in databaseInstance)
                    {
                        var foundSchema = FoundResult.NotFoundInstance;
                        var foundTable = FoundResult.NotFoundInstance;

                        // Rebuilt for each database instance so the trace covers only the current
                        // attempt; with an empty schema name it ends in a bare dot.
                        value = valueTtracking + "." + schemaElement?.Name;

                        //On vide le nom du schéma qui corrrespond forcément à l'owner s'il l'on met la config à vide
                        if (string.IsNullOrEmpty(schemaElement?.Name))
                        {
                            // Children of a database node are schemas keyed by upper-case name;
                            // each value is a list, and only its first item is used at every
                            // level.
                            var dictionaryOfDatabase = databaseInstanceMetadataInstance.ChildElement;

                            // With no schema children, the caller's schema element is renamed to
                            // the database's default schema and the trace gains that name after
                            // the trailing dot; foundSchema stays unset, so this attempt ends by
                            // logging MissingSchema.
                            if (dictionaryOfDatabase.Count == 0)
                            {
                                schemaElement.Name = GetDefaultSchema(databaseElement);
                                value = value + schemaElement.Name;
                            }

                            // Without a schema name, each schema becomes current in turn and the
                            // scan stops at the first one holding the table, which the step below
                            // then checks again to get the table node; if none holds it, the last
                            // schema with a first item stays current.
                            foreach (var entry in dictionaryOfDatabase)
                            {

                                if (entry.Value[0] != null)
                                {
                                    currentSchemaNamespace = entry.Value[0];
                                    foundSchema = FoundResult.FoundOneInstance;
                                }

                                if (entry.Value[0].ChildElement.ContainsKey(tableElement?.Name.ToUpper()))
                                {
                                    value = value + "." + entry.Key;
                                    foundTable = FoundResult.FoundOneInstance;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            //Schéma renseigné dans l'élément

                            if (databaseInstanceMetadataInstance.ChildElement.ContainsKey(schemaElement?.Name.ToUpper()))
                            {
                                // Exact match on the upper-cased schema name; whether it holds the
                                // table is checked only after this branch.
                                currentSchemaNamespace = databaseInstanceMetadataInstance.ChildElement[schemaElement?.Name.ToUpper()][0];
                                foundSchema = FoundResult.FoundOneInstance;
                            }
                            else
                            {
                                // The named schema is absent, so the first schema that contains
                                // the table is taken instead and the table counts as found.
                                foreach (var entry in databaseInstanceMetadataInstance.ChildElement)
                                {
                                    if (entry.Value[0] != null && entry.Value[0].ChildElement.ContainsKey(tableElement?.Name.ToUpper()))
                                    {
                                        currentSchemaNamespace = entry.Value[0];
                                        foundSchema = FoundResult.FoundOneInstance;
                                        foundTable = FoundResult.FoundOneInstance;
                                        break;
                                    }
                                }
                            }
                        }

                        if (foundSchema == FoundResult.FoundOneInstance)
                        {
                            value = value + "." + tableElement?.Name;

                            //On a de la chance et on a trouvé le TableView dans le schéma indiqué
                            if (currentSchemaNamespace != null && currentSchemaNamespace.ChildElement.ContainsKey(tableElement?.Name.ToUpper()))
                            {
                                // Table node of the matched schema, taken as the first item of its
                                // list.
                                currentSchemaTable = currentSchemaNamespace.ChildElement[tableElement?.Name.ToUpper()][0];
                                foundTable = FoundResult.FoundOneInstance;
                            }

                            //On échoue on cherche dans les autres schéma pour voir si on ne trouve pas la table, si oui on remplace le nom du schéma par le bon
                            if (foundTable == FoundResult.NotFoundInstance)
                            {
                                // The chosen schema lacks the table: scan every schema of this
                                // database and switch to the first one that has it.
                                foreach (var entry in databaseInstanceMetadataInstance.ChildElement)
                                {
                                    if (entry.Value[0].ChildElement.ContainsKey(tableElement?.Name.ToUpper()))
                                    {
                                        currentSchemaNamespace = entry.Value[0];

                                        if (currentSchemaNamespace != null && currentSchemaNamespace.ChildElement.ContainsKey(tableElement?.Name.ToUpper()))
                                        {
                                            currentSchemaTable = currentSchemaNamespace.ChildElement[tableElement?.Name.ToUpper()][0];
                                            foundTable = FoundResult.FoundOneInstance;

                                            // Rewrites the schema segment of the trace to the
                                            // schema actually used, e.g. "SALES(X).OLD.T" becomes
                                            // "SALES(X).NEW.T".
                                            value = Regex.Replace(value, @"." + schemaElement?.Name + ".", "." + entry.Key + ".");
                                        }

                                        // The break comes right after the first schema holding the
                                        // table, so no other schema is tried.
                                        break;
                                    }
                                }
                            }


                            if (foundTable == FoundResult.FoundOneInstance)
                            {
                                // Columns load once per table node: an empty child map triggers a
                                // database query and the filled map serves later lookups; if both
                                // sources return nothing, the map stays empty and the next lookup
                                // queries again.
                                if (currentSchemaTable.ChildElement.Any() == false)
                                {
                                    // Column metadata linked to the table through
                                    // ChildLinkTermination, together with their semantic-layer
                                    // sources, are passed to AddFinalElement with ColumnNameField
                                    // and DefaultLanguage.
                                    var listColumnElement = FindMetadataInDatabase(currentSchemaTable.Instance, ChildLinkTermination).ToList();
                                    var dicSourceForSemanticLayerObject = FindAllSourceForSemanticLayerObjectInDatabase(listColumnElement);

                                    currentSchemaTable.AddFinalElement(listColumnElement, DefaultLanguage, dicSourceForSemanticLayerObject, ColumnNameField);

                                    // When the database has no columns for this table and the
                                    // caller allows it, columns tied to it by associations added
                                    // earlier in this run are used instead.
                                    if (searchInScheduleLocalList && listColumnElement.Any() == false)
                                    {
                                        var resultSearchScheduleLocalList = FindColumnsInScheduleLocalList(currentSchemaTable);
                                        currentSchemaTable.AddFinalElement(resultSearchScheduleLocalList, DefaultLanguage, dicSourceForSemanticLayerObject, ColumnNameField);
                                    }
                                }

                                // A star expands to the first item of every column entry of the
                                // table; a child that is not a FinalElementForEngineMapping throws
                                // on the cast, which the catch turns into null.
                                if (columnElement.IsStar)
                                {
                                    return currentSchemaTable.ChildElement.Select(ce => (ElementForEngineMapping.FinalElementForEngineMapping)ce.Value[0]).ToList();
                                }
                                else
                                {
                                    // An unquoted name holding both brackets is treated as an
                                    // expression: the argument from
                                    // SqlContentExtension.GetArgument is upper-cased and split on
                                    // "+", so "a + b" looks up columns A and B; names not found
                                    // are dropped, so the list can be empty.
                                    if (!columnElement.Name.StartsWith('"') && !columnElement.Name.EndsWith('"') && columnElement.Name.Contains('(') && columnElement.Name.Contains(')'))
                                    {
                                        List<ElementForEngineMapping.FinalElementForEngineMapping> columnElementForEngineMappingList = new List<ElementForEngineMapping.FinalElementForEngineMapping>();

                                        foreach (var name in SqlContentExtension.GetArgument(columnElement.Name).ToUpper().Split("+", StringSplitOptions.None))
                                        {
                                            ElementForEngineMapping.FinalElementForEngineMapping columnElementForEngineMapping = GetFinalElementColumnElement(currentSchemaTable, name.Trim());
                                            if (columnElementForEngineMapping != null)
                                            {
                                                columnElementForEngineMappingList.Add(columnElementForEngineMapping);
                                            }
                                        }

                                        return columnElementForEngineMappingList;
                                    }
                                    else
                                    {
                                        //On a pas de "" on a pas de() on est bon !

                                        ElementForEngineMapping.FinalElementForEngineMapping resultGetFinalElementColumnElement = GetFinalElementColumnElement(currentSchemaTable, columnElement.Name);

                                        if (resultGetFinalElementColumnElement != null)
                                        {
                                            return resultGetFinalElementColumnElement.SingleItemAsList();
                                        }
                                        else
                                        {
                                            // Second chance: the caller's column element is
                                            // re-pointed at the parent view and the search
                                            // restarts without viewParent, so it retries at most
                                            // once and its result is returned as is.
                                            if (viewParent != null)
                                            {
                                                //Deuxieme chance on a kiné la colonne mais peut etre dans la vue parente
                                                columnElement.TableOrView = viewParent;
                                                return FindColumnElementForEngineMapping(columnElement,
                                                    metadataInstance,
                                                    searchInScheduleLocalList);
                                            }
                                            else
                                            {
                                                //On loggue qu'on a pas trouvé la colonne
                                                LogOtherResult(FoundResult.NotFoundInstance, metadataInstance, value + "." + columnElement?.Name, "MissingColumn");
                                            }
                                        }
                                    }
                                }

                            }
                            else
                            {
                                //Pas de tableView, ni de synonym on log l'instance de Metadata source pour voir ce qui a été config
                                LogOtherResult(FoundResult.NotFoundInstance, metadataInstance, value, "MissingTableViewSynonym");
                            }
                        }
                        else
                        {
                            //On log car pas de schéma, pas possible de trouver une instance
                            LogOtherResult(FoundResult.NotFoundInstance, metadataInstance, value, "MissingSchema");
                        }


                    }
                }
                else
                {
                    //On log car pas de database, pas possible de trouver une instance
                    LogOtherResult(FoundResult.NotFoundInstance, metadataInstance, value, "MissingDatabase");
                }
            }

            catch (Exception e)
            {
                // Any exception in the walk is stored as a ProcessingConnectivtyWarn warning on
                // the shared result, with the column name as complement, then logged; the method
                // goes on to return null.
                this.MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase
                {
                    Metadata = metadataInstance,
                    MessageComplement = columnElement?.Name,
                    ScheduleExecutionResultMessageId = this.ScheduleExecutionResultMessageService.GetByInternalName("ProcessingConnectivtyWarn").Id

                });

                Logger.Error(e.Message + " " + e.StackTrace);
            }

            // Reached by every path that did not return a list: a miss that was already logged, or
            // a caught exception.
            return null;
        }

        /// <summary>
        /// Matches the name case-insensitively through the upper-case key; an absent key or a first
        /// item that is not a FinalElementForEngineMapping both give null.
        /// </summary>
        private ElementForEngineMapping.FinalElementForEngineMapping GetFinalElementColumnElement(ElementForEngineMapping.ElementForEngineMapping tableForEngineMapping, string columnName)
        {
            if (tableForEngineMapping.ChildElement.ContainsKey(columnName.ToUpper()))
            {
                if (tableForEngineMapping.ChildElement[columnName.ToUpper()][0] is ElementForEngineMapping.FinalElementForEngineMapping resultColumnElement)
                {
                    return resultColumnElement;
                }
            }

            return null;
        }

        /// <summary>
        /// From the associations added so far in this run, keeps those linking this table through
        /// ParentLinkTermination and takes from each the metadata of its first element whose type
        /// is the column type.
        /// </summary>
        private List<Core.Entities.Meta.MetadataInstance> FindColumnsInScheduleLocalList(ElementForEngineMapping.ElementForEngineMapping tableForEngineMapping)
        {
            return MappingEngineResult.AddSuccessAssociationInstance
                .Where(ai => ai.InstanceElements.Any(ie => ie.Metadata == tableForEngineMapping.Instance && ie.ElementDefinition.AssociationLinkTerminationId == this.ParentLinkTermination.Id))
                .Select(ai => ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.MetadataTypeId == this.MetadataTypeColumn.Id).Metadata).ToList();
        }

        #endregion
    }
}
