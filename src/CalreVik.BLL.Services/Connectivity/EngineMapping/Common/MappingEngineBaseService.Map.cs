using LightInject;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Associations;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Scheduling.Execution;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using Microsoft.EntityFrameworkCore;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    public abstract partial class MappingEngineBaseService
    {
        /// <summary>
        /// Walks outward from one metadata instance through the associations found in the
        /// schedule's local list, adding every instance reached and every association crossed to
        /// MappingEngineResult's undeletable lists.
        /// </summary>
        private void ExcludeMetaAndAssociationInSaveList(MetadataInstance metadataInstance)
        {
            if (metadataInstance != null)
            {
                // An instance without an Id is ignored, so only instances carrying an Id enter the
                // undeletable lists and drive the walk.
                if (metadataInstance.Id != null)
                {
                    // The instance is added before its associations are followed, so the Id check
                    // below already sees it and a cycle such as A linked to B linked back to A
                    // stops instead of recursing forever.
                    MappingEngineResult.UndeletableMetadataInstance.Add(metadataInstance);
                    var associationInstanceFinded = FindAssociationsFromMetadataInstancesInScheduleLocalList(metadataInstance);
                    if (associationInstanceFinded != null)
                    {
                        MappingEngineResult.UndeletableAssociationInstance.AddRange(associationInstanceFinded);
                        foreach (var associationInstance in associationInstanceFinded)
                        {
                            foreach (var instanceElement in associationInstance.InstanceElements)
                            {

                                // Membership is tested by Id rather than by reference; a null
                                // Metadata still passes this test but the recursive call returns
                                // at once on null.
                                if (!MappingEngineResult.UndeletableMetadataInstance.Any(m => m.Id == instanceElement?.Metadata?.Id))
                                {
                                    ExcludeMetaAndAssociationInSaveList(instanceElement?.Metadata);
                                }
                            }

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recursively counts the elements reachable from the given ones into
        /// _cartographyElementCount, which Map later uses as the total when logging progress; a
        /// null or empty input adds nothing.
        /// </summary>
        private void CartographyElementCount(
            IEnumerable<ICartographyElement> cartographyElements)
        {
            if (cartographyElements == null || !cartographyElements.Any())
                return;

            foreach (var cartographyElement in cartographyElements)
            {
                // An element seen before is counted again but not walked again, so a shared
                // element reached along three paths adds three and the recursion still ends on
                // cyclic graphs.
                if (TreatedCartographyElement.Contains(cartographyElement))
                {
                    _cartographyElementCount += 1;
                    continue;
                }

                // A column can add up to three: for example a column with a File name, a
                // ColumnParent name, no TableOrView and no SQL query is counted at each of the
                // three checks, while a column with only a TableOrView adds nothing here.
                if (cartographyElement is ColumnElement)
                {
                    var ColumnElement = cartographyElement as ColumnElement;
                    if (ColumnElement.File?.Name != null)
                    {
                        TreatedCartographyElement.Add(cartographyElement);
                        _cartographyElementCount += 1;
                    }

                    if (ColumnElement.ColumnParent?.Name != null)
                    {
                        TreatedCartographyElement.Add(cartographyElement);
                        _cartographyElementCount += 1;
                    }

                    if (ColumnElement.TableOrView == null && ColumnElement.SQLalacarte?.SqlQuery == null)
                    {
                        TreatedCartographyElement.Add(cartographyElement);
                        _cartographyElementCount += 1;
                    }
                    // Columns are never walked further, so their children, parent, targets and
                    // sources are not counted from here.
                    continue;
                }


                if (cartographyElement is SemanticLayerObjectElement)
                {
                    var semanticLayerObjectElement = cartographyElement as SemanticLayerObjectElement;
                    // A semantic layer object that belongs to a semantic layer is skipped
                    // entirely, neither counted nor walked; one without a semantic layer falls
                    // through to the generic count.
                    if (semanticLayerObjectElement.SemanticLayer != null)
                    {
                        continue;
                    }
                }
                TreatedCartographyElement.Add(cartographyElement);
                _cartographyElementCount += 1;

                // Each relation kind is walked in turn; an element implementing several interfaces
                // contributes all of them to the total.
                if (cartographyElement is IHasChildElements)
                {
                    CartographyElementCount(((IHasChildElements)cartographyElement).GetChildElements());
                }

                if (cartographyElement is IHasParent)
                {
                    CartographyElementCount(IEnumerableTools.SingleItemAsList(((IHasParent)cartographyElement).GetParent()));
                }

                if (cartographyElement is IHasTargetElements)
                {
                    CartographyElementCount(((IHasTargetElements)cartographyElement).GetTargetElements());
                }

                if (cartographyElement is IHasSourceElements)
                {
                    CartographyElementCount(((IHasSourceElements)cartographyElement).GetSourceElements());
                }
            }
        }

        /// <summary>
        /// Create metas in database from element and use different recursive algo, to create and match. metaniform and enums
        /// </summary>
        /// <param name="cartographyElements"></param>
        /// <param name="linkedMetadataInstance"></param>
        /// <param name="linkTermination"></param>
        protected void Map(List<ICartographyElement> cartographyElements,
            CancellationToken cancellationToken, string scheduleTechnologyKey,
            MetadataInstance linkedMetadataInstance = null, AssociationLinkTermination linkTermination = null)
        {
            // Loaded lazily, at most once per call, because every element in this list shares the
            // same linkedMetadataInstance and linkTermination, so the database lookup result is
            // the same for all of them.
            IList<MetadataInstance> metadataInLinkedChainFromDatabase = null;
            // Iterates over a copy, so changes made during recursion to the list passed in cannot
            // break this loop.
            foreach (var cartographyElement in cartographyElements.ToList())
            {
                try
                {
                    // An element already handled elsewhere in the graph is not created again; only
                    // the association between its queued instance and the current linked instance
                    // is registered, if one is not already queued.
                    if (TreatedCartographyElement.Contains(cartographyElement))
                    {
                        var metaToBeSavedFinded = FindMetadataInstanceInScheduleMetadataInstancesToBeSaved(cartographyElement);
                        if (metaToBeSavedFinded != null && linkedMetadataInstance != null && linkTermination != null)
                        {
                            if (NotFindAssociationInstanceInScheduleAssociationInstancesToBeSaved(metaToBeSavedFinded, linkedMetadataInstance, out var associationToBeSaved, linkTermination))
                            {
                                RegisterAssociationToBeSaved(metaToBeSavedFinded, linkedMetadataInstance, linkTermination, false, associationToBeSaved);
                            }
                        }
                        // The already-handled element is still counted as analysed, matching the
                        // repeat count CartographyElementCount adds for revisits.
                        _cartographyElementAnalysedCount += 1;
                        continue;
                    }
                    // Cancellation is checked only for elements not yet handled; the
                    // OperationCanceledException is excluded from the catch below, so it stops the
                    // whole recursive walk.
                    cancellationToken.ThrowIfCancellationRequested();

                    // The lookup uses the exact runtime type, so an element whose type has no
                    // metadata type mapping is logged as an error and skipped without being
                    // counted or traversed.
                    if (!CommonElementTypeByMetadataType.TryGetValue(cartographyElement.GetType(),
                        out var metadataTypeMatch))
                    {
                        string message = $"Mapping Element to Metadata Type { cartographyElement.GetType() } is not possible, verify array concordance or seeding is already exist";
                        Logger.Error(message);
                        continue;
                    }
                    if (mappingEngineType != MappingEngineType.DataService)
                    {
                        // For every engine except DataService, columns are routed by what they
                        // hang from: table or view, then file, then parent column, then an SQL
                        // query; only a column matching none of these, or a force-created SQL
                        // column, reaches generic creation.
                        if (cartographyElement is ColumnElement columnElement)
                        {
                            if (columnElement.TableOrView != null)
                            {
                                ColumnTableOrViewMappingAction(linkTermination, linkedMetadataInstance, cartographyElement);
                                continue;
                            }
                            if (columnElement.File?.Name != null)
                            {
                                // The file column is mapped by a dedicated helper; its child
                                // columns are then mapped against the same linkedMetadataInstance
                                // with the child termination, not against an instance created for
                                // this column.
                                MapFileColumnAndCreateAssociation(linkedMetadataInstance, linkTermination,
                                cartographyElement, scheduleTechnologyKey);
                                _cartographyElementAnalysedCount += 1;
                                if (columnElement.ColumnChild.Count() > 0)
                                {
                                    Map(columnElement.GetChildElements(),
                                    cancellationToken, scheduleTechnologyKey, linkedMetadataInstance, ChildLinkTermination);
                                }
                                continue;
                            }

                            if (columnElement.ColumnParent?.Name != null)
                            {
                                MapColumnColumnAndCreateAssociation(linkedMetadataInstance, linkTermination,
                                    cartographyElement);
                                // A parent column that sits in a file counts as two analysed
                                // elements, otherwise as one.
                                if (columnElement.ColumnParent.File != null)
                                {
                                    _cartographyElementAnalysedCount += 1;
                                }
                                _cartographyElementAnalysedCount += 1;
                                continue;
                            }

                            if (columnElement.SQLalacarte?.SqlQuery != null)
                            {
                                // Without ForceCreation the SQL column is only linked to a match
                                // if one exists and is never created; with ForceCreation it falls
                                // through to generic creation and is linked by the Etl block
                                // further down.
                                if (!columnElement.ForceCreation)
                                {
                                    if (!LinkColumnFromSqlalacarteIfExists(
                                        linkedMetadataInstance,
                                        linkTermination,
                                        cartographyElement,
                                        MappingEngineResult,
                                        false))
                                    {
                                        // A failed link is only logged; the column is skipped
                                        // without creating metadata.
                                        Logger.Debug("loupé !");
                                    }
                                    continue;
                                }
                            }
                        }
                    }

                    if (mappingEngineType == MappingEngineType.DataService)
                    {
                        // In DataService mode a table with a schema is only linked to an existing
                        // match and never created or traversed.
                        if (cartographyElement is TableElement tableElement)
                        {
                            if (tableElement.Schema != null)
                            {
                                LinkTableIfExists(
                                    linkedMetadataInstance,
                                    linkTermination,
                                    cartographyElement,
                                    MappingEngineResult);
                                continue;
                            }
                        }
                    }
                    if (cartographyElement is StreamElement streamElement)
                    {
                        var countStreamTableSource = streamElement.TableSources.Count;
                    }


                    if (mappingEngineType != MappingEngineType.DataService)
                    {
                        // Stored procedures outside DataService mode are delegated to
                        // StoredProcedureMappingAction and never created here.
                        if (cartographyElement is StoredProcedureElement)
                        {
                            StoredProcedureMappingAction(linkTermination, linkedMetadataInstance, cartographyElement);
                            continue;
                        }
                    }
                    // Gives a derived engine a chance to claim the element; when SpecificMapping
                    // returns true, the generic creation and traversal below are skipped.
                    if (SpecificMapping(cartographyElement, linkedMetadataInstance, linkTermination))
                    {
                        continue;
                    }



                    CalreVik.BLL.Core.Collections.Fields.FieldValueCollection fieldValueCollection = null;
                    // If the metadata type has no entry in ToolTechnologyFieldsDictionary,
                    // fieldIdentifierCollection stays null and is passed on as such to the mapper.
                    ToolTechnologyFieldsDictionary.TryGetValue(metadataTypeMatch.Id.Value, out var fieldIdentifierCollection);
                    fieldValueCollection = CartographyElementMapper.MapToFieldValueCollection(
                        cartographyElement,
                        metadataTypeMatch,
                        CurrentDomain.Id,
                        ScheduleExecution.Id,
                        this.TechnologyValueListChoiceId,
                        fieldIdentifierCollection
                    );


                    if (metadataInLinkedChainFromDatabase == null)
                    {
                        metadataInLinkedChainFromDatabase = FindMetadataInDatabase(linkedMetadataInstance, linkTermination);
                    }


                    // A file is created and associated by its own helper, then its children are
                    // mapped against the same linkedMetadataInstance; it skips the generic
                    // registration, analysed count and relation traversal below.
                    if (cartographyElement is FileElement fileElement)
                    {
                        MapFileAndCreateAssociation(linkedMetadataInstance, linkTermination,
                            cartographyElement);
                        Map(fileElement.GetChildElements(), cancellationToken, scheduleTechnologyKey, linkedMetadataInstance, ChildLinkTermination);
                        continue;
                    }

                    if (cartographyElement is DatabaseElement)
                    {
                        // Only the most recent database element is kept, so when several are
                        // mapped in one run the last one reached is what later SQL analysis uses.
                        DatabasElementUsedForAnalyzeSql = (DatabaseElement)cartographyElement;
                    }

                    var isTreatmentElement = cartographyElement is TreatmentElement;
                    // Reuses a matching instance from the linked chain loaded from the database,
                    // or creates a new one, for the given metadata type and internal identifier.
                    var currentLinkedChainMetadataInstance = GetOrCreateMetadataInstance(
                        fieldValueCollection,
                        metadataTypeMatch.Id,
                        linkedMetadataInstance,
                        metadataInLinkedChainFromDatabase,
                                cartographyElement.InternalIdentifiant, isTreatmentElement);

                    RegisterMetadataToBeSaved(currentLinkedChainMetadataInstance,
                        cartographyElement.MessageElements,
                        true);
                    // The association is flagged as creatable only when both ends already exist in
                    // the database; if either side is new the flag is false when registered.
                    var canCreateCurrentAssociation = !currentLinkedChainMetadataInstance.IsNew
                        && linkedMetadataInstance != null
                        && !linkedMetadataInstance.IsNew;
                    RegisterAssociationToBeSaved(currentLinkedChainMetadataInstance,
                        linkedMetadataInstance,
                        linkTermination,
                        canCreateCurrentAssociation);

                    // Marking the element treated here makes later visits in this walk take the
                    // association-only path at the top of the loop.
                    if (!TreatedCartographyElement.Contains(cartographyElement))
                    {
                        TreatedCartographyElement.Add(cartographyElement);
                    }



                    _cartographyElementAnalysedCount += 1;

                    #region LinkageAndTraceabilityRdbmsAnalyze

                    // DataService mode queues elements carrying SQL or formulas in
                    // CartographyElementForAnalyze, keyed by element with its metadata instance,
                    // for later lineage analysis.
                    if (mappingEngineType == MappingEngineType.DataService)
                    {
                        if (cartographyElement is DataProductElement dataProductElement)
                        {
                            foreach (TableElementBase table in dataProductElement.TableElementBase)
                            {
                                LinkTableIfExists(currentLinkedChainMetadataInstance, SourceLinkTermination,
                                table, MappingEngineResult);
                            }
                            // A data product links each of its tables with the source termination
                            // and then stops; its own children, parent, targets and sources are
                            // not traversed and no progress line is logged.
                            continue;
                        }
                        else if (cartographyElement is ViewElement viewElement)
                        {
                            if (!string.IsNullOrEmpty(viewElement.SqlDefinition))
                            {
                                CartographyElementForAnalyze.Add(viewElement, currentLinkedChainMetadataInstance);
                            }
                        }
                        else if (cartographyElement is SynonymElement synonymElement)
                        {
                            CartographyElementForAnalyze.Add(synonymElement, currentLinkedChainMetadataInstance);
                        }
                        else if (cartographyElement is StoredProcedureElement storedProcedureElement)
                        {
                            CartographyElementForAnalyze.Add(storedProcedureElement, currentLinkedChainMetadataInstance);
                        }
                        else if (cartographyElement is SemanticLayerObjectElement semanticLayerObjectElement)
                        {
                            if (!string.IsNullOrEmpty(semanticLayerObjectElement.FormuleSelect))
                            {
                                CartographyElementForAnalyze.Add(semanticLayerObjectElement, currentLinkedChainMetadataInstance);
                            }
                        }
                    }
                    #endregion

                    // Completes the ForceCreation path for SQL columns: the freshly registered
                    // column instance is linked, with the source termination, to what its SQL
                    // query refers to.
                    if (mappingEngineType == MappingEngineType.Etl)
                    {
                        if (cartographyElement is ColumnElement columnElement)
                        {
                            if (columnElement.ForceCreation)
                            {
                                if (columnElement.SQLalacarte?.SqlQuery != null)
                                {
                                    if (!LinkColumnFromSqlalacarteIfExists(
                                    currentLinkedChainMetadataInstance,
                                    SourceLinkTermination,
                                    cartographyElement,
                                    MappingEngineResult,
                                    true))
                                    {
                                        Logger.Debug("Impossible to create link between columns and SQLalacarte");
                                    }
                                }

                            }
                        }
                    }

                    // Progress is analysed over counted elements, truncated: 37 analysed out of
                    // 120 counted gives 30.83, logged as 30 %.
                    Logger.Debug($"Advance percentage {(int)((_cartographyElementAnalysedCount / (double)_cartographyElementCount) * 100)} %");

                    #region ChildAnalyze

                    // Every relation is mapped with the current element's instance as the new
                    // linked instance, and the termination tells the helpers which way the
                    // association runs.
                    if (cartographyElement is IHasChildElements)
                    {
                        Map(((IHasChildElements)cartographyElement).GetChildElements(),
                            cancellationToken, scheduleTechnologyKey, currentLinkedChainMetadataInstance, ChildLinkTermination);
                    }

                    #endregion

                    #region ParentAnalyze 

                    if (cartographyElement is IHasParent)
                    {
                        var parent = ((IHasParent)cartographyElement).GetParent();
                        if (parent != null)
                        {
                            // A missing parent is skipped; an existing one is wrapped in a
                            // one-item list because Map takes a list.
                            Map(new[] { parent }.ToList(),
                        cancellationToken, scheduleTechnologyKey, currentLinkedChainMetadataInstance, ParentLinkTermination);
                        }
                    }

                    #endregion

                    #region TargetElementsAnalyze

                    if (cartographyElement is IHasTargetElements)
                    {
                        Map(((IHasTargetElements)cartographyElement).GetTargetElements(),
                            cancellationToken, scheduleTechnologyKey, currentLinkedChainMetadataInstance, TargetLinkTermination);
                    }

                    #endregion

                    #region SourceElementsAnalyze

                    if (cartographyElement is IHasSourceElements)
                    {
                        Map(((IHasSourceElements)cartographyElement).GetSourceElements(),
                            cancellationToken, scheduleTechnologyKey, currentLinkedChainMetadataInstance, SourceLinkTermination);
                    }

                    #endregion

                    #region StarColumnAnalyze

                    // For an element with exactly one target and one source, both star columns,
                    // the column counts resolved in the database on each side are compared; for
                    // example 5 source columns against 4 target columns registers a
                    // SourceTargetColumnDifferentForStarColumn warning on the element's instance.
                    if (cartographyElement is IHasTargetElements targetElementsHolder
                        && cartographyElement is IHasSourceElements sourceElementsHolder)
                    {
                        var targetElements = targetElementsHolder.GetTargetElements();
                        var sourceElements = sourceElementsHolder.GetSourceElements();
                        if (targetElements != null && targetElements.Count() == 1
                            && sourceElements != null && sourceElements.Count() == 1)
                        {
                            if (targetElements.FirstOrDefault() is ColumnElement targetColumn && targetColumn.IsStar)
                            {
                                if (sourceElements.FirstOrDefault() is ColumnElement sourceColumn && sourceColumn.IsStar)
                                {
                                    var sourceMetadataList = FindSourceMetadataListInDatabase(currentLinkedChainMetadataInstance);
                                    var targetMetadataList = FindTargetMetadataListInDatabase(currentLinkedChainMetadataInstance);
                                    if (sourceMetadataList != null && targetMetadataList != null
                                        && sourceMetadataList.Count() != targetMetadataList.Count())
                                    {
                                        var starColumnMessageElements = new MessageElements();
                                        starColumnMessageElements.WarningMessages.Add(
                                            new KeyValuePair<string, string>("SourceTargetColumnDifferentForStarColumn", ""));
                                        RegisterMetadataToBeSaved(currentLinkedChainMetadataInstance,
                                            starColumnMessageElements,
                                            true);
                                    }
                                }
                            }
                        }
                    }

                    #endregion
                }
                catch (Exception e) when (e is not OperationCanceledException)
                {
                    // Any failure other than cancellation is logged and recorded, and the loop
                    // moves on to the next element, so one bad element does not stop the rest of
                    // the list.
                    Logger.Warn($" Warnning during treatment of {cartographyElement.Name} {e.Message} {e.StackTrace}");
                    // The warning is stored against the linked parent instance, with the failing
                    // element identified only by its name.
                    MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase
                    {
                        Metadata = linkedMetadataInstance,
                        MessageComplement = cartographyElement.Name,
                        ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName(Contracts.Constants.Scheduler.ScheduleExecutionResultMessageKeys.ProcessingConnectivityWarn).Id.GetValueOrThrow()
                    });
                }
            }
        }

        /// <summary>
        /// Links an existing stored procedure instead of creating one, turning the termination it
        /// was reached through around; it does nothing when reached through any termination other
        /// than source or target.
        /// </summary>
        protected virtual void StoredProcedureMappingAction(AssociationLinkTermination linkTermination, MetadataInstance linkedMetadataInstance, ICartographyElement cartographyElement)
        {
            // Reached as a source of the linked instance, the procedure is linked using the target
            // termination, and reached as a target it is linked using the source termination.
            if (linkTermination == SourceLinkTermination)
            {
                LinkStoredProcedureIfExists(
                       linkedMetadataInstance,
                       TargetLinkTermination,
                       cartographyElement,
                       MappingEngineResult);
            }
            else if (linkTermination == TargetLinkTermination)
            {
                LinkStoredProcedureIfExists(
                                              linkedMetadataInstance,
                                              SourceLinkTermination,
                                              cartographyElement,
                                              MappingEngineResult);
            }
        }
    }
}
