/*
 * Turns SQL text attached to cartography elements (view definitions, semantic layer formulas and
 * column-level "à la carte" queries) into column lineage associations between metadata instances.
 * SqlALaCarteAnalyze and GetResultOfSqlalacarte hand the SQL to SqlParserService.Parsing, which
 * returns result columns that each carry their own source elements. CreateAssociationAfterAnalyze
 * and LinkColumnIfExists then resolve those parsed columns to metadata instances and register
 * associations through RegisterAssociationToBeSaved. Parse results are cached per query text in
 * dicResultOfSqlalacarte, and queries that already failed are remembered in TreatedWarnings so
 * they are not parsed again. LinkColumnFromSqlalacarteIfExists and LinkColumnIfExists can replace
 * the shared MappingEngineResult, to which later warnings and success checks are written.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Logging;
using MoreLinq;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using SQLParser;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    public abstract partial class MappingEngineBaseService
    {
        /// <summary>
        /// Parses the SQL carried by a view, a semantic layer object or a column and links the
        /// parsed columns to known metadata instances. An element whose SQL text is null or empty
        /// returns early, so no associations are created for it. Any exception, whether from
        /// parsing or from association creation, is logged and swallowed, so one bad query does not
        /// stop the caller.
        /// </summary>
        private void SqlALaCarteAnalyze(ICartographyElement cartographyElement, DatabaseElement databaseElement, MetadataInstance metadataInstance)
        {
            try
            {
                var listResult = new List<ICartographyElement>();

                if (cartographyElement as ViewElement is ViewElement viewElement)
                {
                    if (!string.IsNullOrEmpty(viewElement.SqlDefinition))
                    {
                        // View SQL is parsed with the schedule's own technology key, and the extra
                        // flag is true only when that key is exactly "Snowflake".
                        var resultCartographyElementsSqlParsing = SqlParserService.Parsing(viewElement.SqlDefinition, ScheduleTechnologyKey, databaseElement, ScheduleTechnologyKey == "Snowflake");
                        listResult.AddRange(resultCartographyElementsSqlParsing);
                    }
                    else
                    {
                        return;
                    }
                }

                if (cartographyElement as SemanticLayerObjectElement is SemanticLayerObjectElement semanticLayerObjectElement)
                {
                    if (!string.IsNullOrEmpty(semanticLayerObjectElement.FormuleSelect))
                    {
                        // Semantic layer formulas follow the same rule as views: schedule
                        // technology, plus the Snowflake flag.
                        var resultCartographyElementsSqlParsing = SqlParserService.Parsing(semanticLayerObjectElement.FormuleSelect, ScheduleTechnologyKey, databaseElement, ScheduleTechnologyKey == "Snowflake");
                        listResult.AddRange(resultCartographyElementsSqlParsing);
                    }
                    else
                    {
                        return;
                    }
                }

                if (cartographyElement as ColumnElement is ColumnElement columnElement)
                {
                    if (!string.IsNullOrEmpty(columnElement.SQLalacarte.SqlQuery))
                    {
                        // Column queries do not use the schedule technology. They use the
                        // technology of the query's own database, and fall back to the generic
                        // vendor string when that is missing.
                        var technology = DbVendorExtension.ToString(DbVendorEnum.Generic);
                        if (!string.IsNullOrEmpty(columnElement.SQLalacarte?.Schema?.Database?.Technology))
                        {
                            technology = columnElement.SQLalacarte?.Schema?.Database?.Technology;
                        }

                        // Unlike the view and semantic layer calls, this call passes no Snowflake
                        // flag.
                        var resultCartographyElementsSqlParsing = SqlParserService.Parsing(columnElement.SQLalacarte.SqlQuery, technology, databaseElement);
                        listResult.AddRange(resultCartographyElementsSqlParsing);
                    }
                    else
                    {
                        return;
                    }
                }

                // Reached only when a non-empty SQL text was parsed, or when the element is none
                // of the three handled types. In that second case the list is empty and nothing is
                // linked.
                CreateAssociationAfterAnalyze(listResult, metadataInstance, cartographyElement);
            }
            catch (Exception e)
            {
                Logger.Error(e, "Not possible analyze sql");
            }
        }

        /// <summary>
        /// For each parsed result column, collects the metadata instances of its source columns and
        /// of the matching target, then registers target-to-source associations. Every association
        /// uses TargetLinkTermination, and false is passed as the last argument.
        /// </summary>
        private void CreateAssociationAfterAnalyze(IEnumerable<ICartographyElement> resultCartographyElementsSqlParsing, MetadataInstance metadataInstance, ICartographyElement cartographyElement)
        {
            foreach (var cartographyElementResult in resultCartographyElementsSqlParsing)
            {
                var columnsSourcesMetadataInstance = new List<MetadataInstance>();
                var columnsSaved = new List<MetadataInstance>();

                // A result that is not a column ends the whole method, so any results after it in
                // the sequence are not processed.
                if (cartographyElementResult as ColumnElement is not ColumnElement columnElementResult)
                {
                    return;
                }

                foreach (var sourceElement in columnElementResult.GetSourceElements())
                {
                    // In the same way, one non-column source ends the method, including for the
                    // remaining result columns.
                    if (sourceElement as ColumnElement is not ColumnElement columnElementSource)
                    {
                        return;
                    }

                    // Sources are looked up in the schedule-local list, and the result column's
                    // table or view is passed along with them.
                    var metadataInstanceFound = FindColumn(columnElementSource, metadataInstance, searchInScheduleLocalList: true, columnElementResult.TableOrView);
                    if (metadataInstanceFound is not null)
                    {
                        columnsSourcesMetadataInstance.AddRange(metadataInstanceFound);
                    }
                }

                // When no source resolves to a metadata instance, this result column produces no
                // association.
                if (columnsSourcesMetadataInstance.Any())
                {
                    // The placeholder table names are replaced before the target lookup below, so
                    // that FindColumn searches under the view's real name.
                    if (cartographyElement as ViewElement is ViewElement viewElement)
                    {
                        if (columnElementResult.TableOrView.Name == null || // Ca peut arriver mais peu de raisons d'arriver du coup on considère que c'est unm bug. On met le nom de la vue.
                            columnElementResult.TableOrView.Name.Equals("OUTPUT-OF-SELECT-QUERY") ||
                            columnElementResult.TableOrView.Name.StartsWith("RESULT SET COLUMNS"))
                        {
                            columnElementResult.TableOrView.Name = viewElement.Name;
                        }
                    }

                    // For a semantic layer object, the analysed instance itself is the single
                    // target, and the target is not looked up by column.
                    if (cartographyElement as SemanticLayerObjectElement is SemanticLayerObjectElement)
                    {
                        columnsSaved.Add(metadataInstance);
                    }
                    else
                    {
                        var metadataInstancesFound = FindColumn(columnElementResult, metadataInstance, searchInScheduleLocalList: true);
                        if (metadataInstancesFound is not null)
                        {
                            columnsSaved.AddRange(metadataInstancesFound);
                        }
                    }

                    if (columnsSaved.Any())
                    {
                        // A star column pairs each target with the first source that has an equal
                        // main label. For example, targets ID and NAME with sources ID, NAME and
                        // AGE give ID←ID and NAME←NAME, and AGE stays unlinked.
                        if (columnElementResult.IsStar)
                        {
                            foreach (var metadataInstanceTarget in columnsSaved)
                            {
                                var source = columnsSourcesMetadataInstance.FirstOrDefault(mis => mis.GetMainLabel().Equals(metadataInstanceTarget.GetMainLabel()));
                                if (source != null && metadataInstanceTarget != null)
                                {
                                    RegisterAssociationToBeSaved(metadataInstanceTarget, source, TargetLinkTermination,
                                        false);
                                }
                            }
                        }
                        else
                        {
                            // A non-star column links every target to every source. For example, 2
                            // targets and 3 sources register 6 associations.
                            foreach (var metadataInstanceTarget in columnsSaved)
                            {
                                foreach (var metadataInstanceSource in columnsSourcesMetadataInstance)
                                {
                                    if (metadataInstanceSource != null && metadataInstanceTarget != null)
                                    {
                                        RegisterAssociationToBeSaved(metadataInstanceTarget, metadataInstanceSource, TargetLinkTermination,
                                            false);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Links a metadata instance through the parsed result of a column's à la carte SQL and
        /// returns true when at least one association was registered. A query already listed in
        /// TreatedWarnings is not parsed again: only a QueryAnalysisError warning is added for this
        /// instance. Returns false when the element is not a column, when its query is empty, or
        /// when the link termination is neither the source nor the target termination.
        /// </summary>
        public bool LinkColumnFromSqlalacarteIfExists(MetadataInstance metadataInstance, AssociationLinkTermination linkTerminationForMetadataInstance,
            ICartographyElement cartographyElement, MappingEngineResult mappingEngineResult, bool searchInScheduleLocalList = false)
        {
            var anyLinkDone = false;

            // Replaces the shared result unconditionally, so warnings from this call and from the
            // nested LinkColumnIfExists calls land in the caller's result.
            MappingEngineResult = mappingEngineResult;
            var resultOfSqlalacarte = new List<ICartographyElement>();
            if (cartographyElement as ColumnElement is ColumnElement columnElement)
            {
                if (!string.IsNullOrEmpty(columnElement.SQLalacarte.SqlQuery))
                {
                    if (!TreatedWarnings.Contains(columnElement.SQLalacarte.SqlQuery))
                    {
                        try
                        {
                            // Returns the cached parse for this query text when there is one, and
                            // otherwise parses the query and caches the result.
                            resultOfSqlalacarte = GetResultOfSqlalacarte(columnElement);


                            try
                            {
                                if (resultOfSqlalacarte.Any())
                                {
                                    // The source and target branches make the same call. The
                                    // termination decides, inside
                                    // linkColumnFromResultOfSqlalacarte, which direction the links
                                    // take.
                                    if (linkTerminationForMetadataInstance.Id == SourceLinkTermination.Id)
                                    {
                                        anyLinkDone |= linkColumnFromResultOfSqlalacarte(metadataInstance, linkTerminationForMetadataInstance,
                                            resultOfSqlalacarte, columnElement, searchInScheduleLocalList);
                                    }

                                    if (linkTerminationForMetadataInstance.Id == TargetLinkTermination.Id)
                                    {
                                        anyLinkDone |= linkColumnFromResultOfSqlalacarte(metadataInstance, linkTerminationForMetadataInstance,
                                            resultOfSqlalacarte, columnElement, searchInScheduleLocalList);
                                    }
                                }
                                else
                                {
                                    // An empty parse only logs a warning. It records nothing in
                                    // the schedule result and does not mark the query as treated.
                                    Logger.Warn("Not Possible analyze sql query : " + columnElement.SQLalacarte.SqlQuery);
                                }
                            }
                            catch (Exception e3)
                            {
                               
                                Logger.Warn(e3, "Not Possible analyze sql query : " + columnElement.SQLalacarte.SqlQuery);
                                // Rethrown as a generic exception so that the outer handler below
                                // decides whether a schedule warning is recorded.
                                throw new Exception("Not possible create association between transformation and columns because not found column match in the sql request");
                            }
                        }
                        catch (Exception sql)
                        {
                            // When parsing itself threw, the query is not yet cached. Its current,
                            // empty list is cached, a QueryAnalysisError warning is added, and the
                            // query is marked as treated, so later calls with the same text take
                            // the else branch further down. When the failure came after a
                            // successful parse, the query is already cached and the exception is
                            // swallowed without any warning.
                            if (!dicResultOfSqlalacarte.ContainsKey(columnElement.SQLalacarte.SqlQuery))
                            {
                                dicResultOfSqlalacarte.Add(columnElement.SQLalacarte.SqlQuery, resultOfSqlalacarte);

                                Logger.Warn(sql, "Not Possible analyze sql query : " + columnElement.SQLalacarte.SqlQuery);

                                MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase()
                                {
                                    Metadata = metadataInstance,
                                    MessageComplement = columnElement.SQLalacarte.SqlQuery,
                                    ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("QueryAnalysisError").Id
                                });


                                TreatedWarnings.Add(columnElement.SQLalacarte.SqlQuery);
                            }
                        }
                        
                    }
                    else
                    {
                        // Each later column that shares an already-failed query still gets its own
                        // warning against its own metadata instance.
                        MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase()
                        {
                            Metadata = metadataInstance,
                            MessageComplement = columnElement.SQLalacarte.SqlQuery,
                            ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("QueryAnalysisError").Id
                        });
                    }
                }
                else
                {
                    return anyLinkDone;
                }
            }

            return anyLinkDone;
        }

        /// <summary>
        /// Chooses the parser technology in this order: the query's database, then the owning
        /// table's database, then the generic vendor. For example, a query with no schema but whose
        /// table sits in a database with technology "Oracle" is parsed as "Oracle".
        /// </summary>
        private List<ICartographyElement> GetResultOfSqlalacarte(ColumnElement columnElement)
        {
            var resultOfSqlalacarte = new List<ICartographyElement>();

            var technology = DbVendorExtension.ToString(DbVendorEnum.Generic);

            if (!string.IsNullOrEmpty(columnElement.SQLalacarte?.Schema?.Database?.Technology))
            {
                technology = columnElement.SQLalacarte?.Schema?.Database?.Technology;
            }
            else if (!string.IsNullOrEmpty(columnElement.TableOrView?.Schema?.Database?.Technology))
            {
                technology = columnElement.TableOrView?.Schema?.Database?.Technology;
            }

            // The cache is keyed only by query text. Identical SQL under a different technology or
            // database reuses the first parse, and the cached list object itself is returned to
            // every caller.
            if (dicResultOfSqlalacarte.ContainsKey(columnElement.SQLalacarte.SqlQuery))
            {
                resultOfSqlalacarte = dicResultOfSqlalacarte[columnElement.SQLalacarte.SqlQuery];
            }
            else
            {
                // Like the technology lookup, the database falls back to the owning table's database.
                var resultCartographyElementsSqlParsing = SqlParserService.Parsing(columnElement.SQLalacarte.SqlQuery, technology, columnElement.SQLalacarte.Schema?.Database ?? columnElement.TableOrView?.Schema?.Database);
                resultOfSqlalacarte.AddRange(resultCartographyElementsSqlParsing);
                dicResultOfSqlalacarte.Add(columnElement.SQLalacarte.SqlQuery, resultOfSqlalacarte);
            }

            return resultOfSqlalacarte;
        }

        /// <summary>
        /// Finds the parsed result columns that correspond to this column and registers links from
        /// them. The first attempt matches on the name compared with the uppercased column name.
        /// When nothing matches, it falls back to equal PositionNumber. Every parsed element is
        /// cast to ColumnElement, so a non-column element throws, and the caller's handler catches
        /// it.
        /// </summary>
        private bool linkColumnFromResultOfSqlalacarte(MetadataInstance metadataInstance,
            AssociationLinkTermination linkTerminationForMetadataInstance, List<ICartographyElement> currentResultOfSqlalacarte,
            ColumnElement columnElement, bool searchInScheduleLocalList = false)
        {
            var anyLinkDone = false;

            var columnsOfResultSqlalacarte = currentResultOfSqlalacarte.Where((ICartographyElement c) => ((ColumnElement)c).Name == columnElement.Name.ToUpper()).ToList();
            if (!columnsOfResultSqlalacarte.Any())
            {
                columnsOfResultSqlalacarte = currentResultOfSqlalacarte.Where((ICartographyElement c) => ((ColumnElement)c).PositionNumber == columnElement.PositionNumber).ToList();
            }


            foreach (ICartographyElement column in columnsOfResultSqlalacarte)
            {
                // Only for the target termination is the instance also linked as source to the
                // parsed result column itself.
                if (linkTerminationForMetadataInstance.Id == TargetLinkTermination.Id)
                {
                    anyLinkDone |= LinkColumnIfExists(metadataInstance, SourceLinkTermination, column);
                }

                // In both directions, the instance is linked with TargetLinkTermination to each
                // source column that the result column derives from.
                foreach (ICartographyElement sourceColumn in ((ColumnElement)column).GetSourceElements())
                {
                    anyLinkDone |= LinkColumnIfExists(metadataInstance, TargetLinkTermination, sourceColumn,
                        searchInScheduleLocalList: searchInScheduleLocalList);
                }
            }

            return anyLinkDone;
        }

        /// <summary>
        /// Resolves the given cartography element to metadata instances and registers one
        /// association from the source instance to each of them with the given termination. Returns
        /// true when at least one registration succeeded. The shared result is replaced only when
        /// one is passed, so calls from linkColumnFromResultOfSqlalacarte keep the result already
        /// set by their caller.
        /// </summary>
        public bool LinkColumnIfExists(MetadataInstance metadataInstance, AssociationLinkTermination linkTerminationForMetadataInstance,
            ICartographyElement cartographyElement, MappingEngineResult mappingEngineResult = null, bool searchInScheduleLocalList = false)
        {
            var anyLinkDone = false;

            if (mappingEngineResult != null)
            {
                MappingEngineResult = mappingEngineResult;
            }

            // On reverifie les instances à lier
            // pour une meilleure robustesse. Il y a des cas
            // où le moteur de parsing sql standard ne prend pas en compte certaines fonctionnalitées
            // du coup ont peut avoir des tables non cherchés
            // ex : un select a l'intérieur d'un insert n'est pas parser.
            IList<ElementForEngineMapping.FinalElementForEngineMapping> metadataInstancesTarget = FindColumnElementForEngineMapping(cartographyElement, metadataInstance, searchInScheduleLocalList);

            // A null or empty lookup returns false without registering anything.
            if (metadataInstancesTarget != null)
            {
                if (metadataInstancesTarget.Count() == 0)
                {
                    return anyLinkDone;
                }

                // This is null when the element is not a column. The IsStar check below then
                // throws inside the try, and the exception is reported as a per-element warning.
                ColumnElement columnElementSeachInstance = cartographyElement as ColumnElement;

                foreach (ElementForEngineMapping.FinalElementForEngineMapping elementForEngineMapping in metadataInstancesTarget)
                {
                    // Each target is handled in its own try, so one failure adds a
                    // ProcessingConnectivtyWarn warning and the loop goes on with the next target.
                    try
                    {
                        MetadataInstance sourceInstance = metadataInstance;
                        // A star column that forces transformations puts an intermediate
                        // transformation between the instance and each target, instead of linking
                        // them directly.
                        if (columnElementSeachInstance.IsStar && columnElementSeachInstance.ForceTransformationCreation)
                        {
                            string transfoName = elementForEngineMapping.Instance.GetMainLabel();
                            // The name and uid combine the instance with the target label. For
                            // example, instance label ORDERS_V and target AMOUNT give the
                            // transformation name ORDERS_V.AMOUNT, and the uid is the instance's
                            // MetadataUid followed by .AMOUNT.
                            string transfoLabel = metadataInstance.GetMainLabel() + "." + transfoName;
                            string transfoUid = metadataInstance.MetadataUid + "." + transfoName;

                            TransformationElement transformationElement = new TransformationElement()
                            {
                                Name = transfoLabel,
                                InternalIdentifiant = transfoUid,
                            };

                            // The transformation is first looked up among instances already queued
                            // in this schedule, so repeated targets reuse it and no duplicate is
                            // created.
                            MetadataInstance existingTransformations = FindMetadataInstanceInScheduleMetadataInstancesToBeSaved(transformationElement);

                            if (existingTransformations == null)
                            {
                                var existingTransformationsInBigData = FindMetadataInDatabase(metadataInstance, TargetLinkTermination);

                                _ = ToolTechnologyFieldsDictionary.TryGetValue(MetadataTypeTranformation.Id.Value, out Field toolTechnologyField);
                                FieldValueCollection fieldValueCollectionTransformation = CartographyElementMapper.MapToFieldValueCollection(
                                    transformationElement, MetadataTypeTranformation, CurrentDomain.Id, ScheduleExecution.Id, TechnologyValueListChoiceId,
                                    toolTechnologyField);

                                existingTransformations = GetOrCreateMetadataInstance(fieldValueCollectionTransformation, MetadataTypeTranformation.Id, metadataInstance,
                                    existingTransformationsInBigData, transformationElement.InternalIdentifiant);
                                // The transformation is registered, and linked to the instance,
                                // only when it is not already in the added, updated or unchanged
                                // lists of the current result.
                                if (!MappingEngineResult.AddSuccessMetadataInstance.Contains(existingTransformations) &&
                                    !MappingEngineResult.UpdateSuccessMetadataInstance.Contains(existingTransformations) &&
                                    !MappingEngineResult.NotChangeMetadata.Contains(existingTransformations))
                                {
                                    RegisterMetadataToBeSaved(existingTransformations, cartographyElement.MessageElements, addToDictionary: true);

                                    // The association is treated as already existing only when
                                    // both the transformation and the instance are persisted,
                                    // meaning neither is new.
                                    var associationAlreadyCreated = !existingTransformations.IsNew && metadataInstance != null && !metadataInstance.IsNew;
                                    RegisterAssociationToBeSaved(metadataInstance, existingTransformations, SourceLinkTermination, associationAlreadyCreated);
                                }
                            }

                            // On remplace la source par la transformation qui a été crée
                            sourceInstance = existingTransformations;
                        }
                        // The association counts as already created when the source's persisted id
                        // appears in the target element's SourceIds. A source without an id is
                        // always registered as new.
                        bool associationAlreadyCreatedForSwaggerFile = sourceInstance.Id.HasValue && elementForEngineMapping.SourceIds.Contains(sourceInstance.Id.Value);
                        RegisterAssociationToBeSaved(sourceInstance, elementForEngineMapping.Instance, linkTerminationForMetadataInstance,
                            associationAlreadyCreatedForSwaggerFile);
                        anyLinkDone = true;
                    }
                    catch (Exception ex)
                    {
                        MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase()
                        {
                            Metadata = metadataInstance,
                            MessageComplement = cartographyElement.Name,
                            ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("ProcessingConnectivtyWarn").Id
                        });
                        Logger.Error(ex.Message + " " + ex.StackTrace);
                    }
                }
            }

            return anyLinkDone;
        }
    }
}
