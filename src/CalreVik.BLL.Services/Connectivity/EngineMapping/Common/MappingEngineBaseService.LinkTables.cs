/*
 * Links metadata instances to database objects that the mapping engine has already indexed, and
 * logs a warning when the database, schema or object cannot be matched. For a table, FindInstance
 * resolves the database by name. The schema is then looked up by upper-cased name in the
 * database's ChildElement dictionary, and the table in that schema's children. If the table is not
 * under the expected schema, every schema of that database is scanned. Stored procedures follow
 * the same path, but first pick candidate database instances by internal identifier or by
 * technology. Matches go to RegisterAssociationToBeSaved and misses go to LogOtherResult, which
 * writes into the shared MappingEngineResult and deduplicates through TreatedWarnings.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Core.Services.Scheduler;
using CalreVik.BLL.Services.Scheduling.Management.ScheduleExecutionResultsManagementService;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Framework.CustomType;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Logging;
using NLog;
using System.Text.RegularExpressions;
using DatabaseElementForEngineMapping = CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping.DatabaseElementForEngineMapping;
using ElementForEngineMapping = CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping.ElementForEngineMapping;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common;

public abstract partial class MappingEngineBaseService
{ 
    /// <summary>
    /// Resolves a table element through the engine index and registers an association with the
    /// found table instance as the first argument and metadataInstance as the second. This is the
    /// reverse of the stored procedure path. Any exception becomes a ProcessingConnectivtyWarn
    /// warning plus an error log entry and does not propagate to the caller.
    /// </summary>
    public void LinkTableIfExists(MetadataInstance metadataInstance, 
        AssociationLinkTermination linkTerminationForMetadataInstance, 
        ICartographyElement cartographyElement, 
        MappingEngineResult mappingEngineResult = null)
    {
        // Only a non-null argument replaces the shared MappingEngineResult, so a caller that omits
        // it keeps adding warnings to the result already in place.
        if (mappingEngineResult != null)
        {
            MappingEngineResult = mappingEngineResult;  
        }
        // A non-table element gives null here, and the first dereference below then throws into
        // the catch block.
        TableElementBase table = cartographyElement as TableElementBase;
        try
        {
            SchemaElement schemaElement = table.Schema;
            DatabaseElement databaseElement = schemaElement?.Database;
            // The message collects the path used as warning complement. For example, database Db1
            // with technology T, schema dbo and table Orders end up as "Db1(T).dbo.Orders".
            string resultMessage = $"{databaseElement?.Name}({databaseElement?.Technology})";

            // Only the first database match is used; a null result leads to the MissingDatabase
            // warning at the end.
            DatabaseElementForEngineMapping databaseEngineResult = FindInstance(DatabaseNameField, databaseElement).FirstOrDefault();
            ElementForEngineMapping.ElementForEngineMapping schemaEngineResult = null;

            ElementForEngineMapping.ElementForEngineMapping tableEngineResult = null;
            if (databaseEngineResult != null)
            {
                FoundResult foundResultSchema;
                FoundResult foundResultTableOrViewOrSynonym;

                string techKey = databaseEngineResult.Instance.Id + "@" + schemaElement?.Name;
                // With an empty schema name this appends just ".", and the schema name found below
                // is then appended after it.
                resultMessage += ("." + schemaElement?.Name);
                foundResultSchema = FoundResult.NotFoundInstance;
                foundResultTableOrViewOrSynonym = FoundResult.NotFoundInstance;
                // Without a schema name, the schema is taken from the database's indexed children
                // rather than looked up by key.
                if (string.IsNullOrEmpty(schemaElement?.Name))
                {
                    var childrenOfDatabaseAlreadyFound = databaseEngineResult.ChildElement;
                    // When the database has exactly one indexed schema, the element's schema name
                    // is overwritten with the default schema of the database. This changes the
                    // cartography element that was passed in.
                    if (childrenOfDatabaseAlreadyFound.Count == 1)
                    {
                        schemaElement.Name = GetDefaultSchema(databaseElement);
                        resultMessage += schemaElement.Name;
                    }
                    // Each schema with a non-null first entry becomes the candidate. The loop
                    // therefore ends on the first schema holding the upper-cased table name, or
                    // else on the last schema scanned.
                    foreach (var child in childrenOfDatabaseAlreadyFound)
                    {
                        if (child.Value[0] != null)
                        {
                            schemaEngineResult = child.Value[0];
                            foundResultSchema = FoundResult.FoundOneInstance;
                        }
                        if (child.Value[0].ChildElement.ContainsKey(table.Name.ToUpper()))
                        {
                            resultMessage += child.Key;
                            foundResultTableOrViewOrSynonym = FoundResult.FoundOneInstance;
                            break;
                        }
                    }
                }
                else
                {
                    // Index keys are compared upper-cased, so a schema named "dbo" matches the key
                    // "DBO". Only the first entry of each key's list is used.
                    if (databaseEngineResult.ChildElement.ContainsKey(schemaElement?.Name.ToUpper()))
                    {
                        schemaEngineResult = databaseEngineResult.ChildElement[schemaElement?.Name.ToUpper()][0];
                        foundResultSchema = FoundResult.FoundOneInstance;
                    }
                    else
                    {
                        foundResultSchema = FoundResult.NotFoundInstance;
                    }
                }
               
                if (foundResultSchema == FoundResult.FoundOneInstance)
                {
                    // The table segment is appended only once a schema is resolved, so
                    // MissingSchema warnings carry the path up to the schema.
                    resultMessage += ("." + table?.Name);
                    if (schemaEngineResult != null && schemaEngineResult.ChildElement.ContainsKey(table.Name.ToUpper()))
                    {
                        tableEngineResult = schemaEngineResult.ChildElement[table.Name.ToUpper()][0];
                        foundResultTableOrViewOrSynonym = FoundResult.FoundOneInstance;
                    }
                    // Fallback when the table is not under the resolved schema: scan the
                    // database's schemas in dictionary order and take the first one that holds the
                    // table name.
                    if (foundResultTableOrViewOrSynonym == FoundResult.NotFoundInstance)
                    {
                        foreach (var schema in databaseEngineResult.ChildElement)
                        {
                            if (schema.Value[0].ChildElement.ContainsKey(table.Name.ToUpper()))
                            {
                                schemaEngineResult = schema.Value[0];

                                if (schemaEngineResult == null || !schemaEngineResult.ChildElement.ContainsKey(table.Name.ToUpper()))
                                {
                                    break;
                                }
                                tableEngineResult = schemaEngineResult.ChildElement[table.Name.ToUpper()][0];
                                foundResultTableOrViewOrSynonym = FoundResult.FoundOneInstance;   
                                // Rewrites the schema segment of the message to the schema where
                                // the table was actually found. For example, "Db1(T).dbo.Orders"
                                // with key "SALES" becomes "Db1(T).SALES.Orders". The pattern is a
                                // regular expression, so its dots match any character.
                                resultMessage = Regex.Replace(resultMessage, "." + schemaElement?.Name + ".", "." + schema.Key + ".");
                                break;
                            }
                        }
                    }
                    // A match registers the association; otherwise the deepest missing level is
                    // reported, so one lookup yields at most one of the three warnings.
                    if (foundResultTableOrViewOrSynonym == FoundResult.FoundOneInstance)
                    {
                        RegisterAssociationToBeSaved(tableEngineResult?.Instance, metadataInstance, linkTerminationForMetadataInstance);
                    }
                    else
                    {
                        LogOtherResult(FoundResult.NotFoundInstance, metadataInstance, resultMessage, "MissingTableViewSynonym");
                    }
                }
                else
                {
                    LogOtherResult(FoundResult.NotFoundInstance, metadataInstance, resultMessage, "MissingSchema");
                }
            }
            else
            {
                LogOtherResult(FoundResult.NotFoundInstance, metadataInstance, resultMessage, "MissingDatabase");
            }
           
        }
        catch (Exception e)
        {
            // Unlike LogOtherResult, this warning is not deduplicated through TreatedWarnings and
            // uses the table name alone as complement.
            MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase()
            {
                Metadata = metadataInstance,
                MessageComplement = table?.Name,
                ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("ProcessingConnectivtyWarn").Id
            });
            Logger.Error(e.Message + " " + e.StackTrace);
        }
    }

    /// <summary>
    /// Looks for the procedure in every candidate database instance whose name equals the element's
    /// database name. The association is registered with metadataInstance first and the procedure
    /// instance second. Afterwards only the first failing level (database, schema, then procedure)
    /// is reported.
    /// </summary>
    public void LinkStoredProcedureIfExists(
        MetadataInstance metadataInstance, 
        AssociationLinkTermination linkTerminationForMetadataInstance, 
        ICartographyElement cartographyElement, 
        MappingEngineResult mappingEngineResult = null)
    {
        if (mappingEngineResult != null)
        {
            MappingEngineResult = mappingEngineResult;
        }
        StoredProcedureElement storedProcedure = cartographyElement as StoredProcedureElement;
        try
        {
            SchemaElement schemaElement = storedProcedure.Schema;
            DatabaseElement databaseElement = schemaElement?.Database;
            
            string firstResultMessage = $"{databaseElement?.Name}({databaseElement?.Technology})";
            // genericResultMessage keeps the bare "name(technology)" prefix so that
            // firstResultMessage can be reset for each matching database candidate without keeping
            // segments from an earlier one.
            string genericResultMessage = $"{databaseElement?.Name}({databaseElement?.Technology})";
            ElementForEngineMapping.ElementForEngineMapping storedProcedureFound = null;

            FoundResult storedProcedureFoundResult = FoundResult.NotFoundInstance;
            FoundResult databaseFoundResult = FoundResult.NotFoundInstance;
            FoundResult schemaFoundResult = FoundResult.NotFoundInstance;

            // Without a database name nothing can match, so MissingDatabase is logged with the
            // bare "name(technology)" message and the method returns.
            if (string.IsNullOrEmpty(databaseElement?.Name))
            {
                LogOtherResult(databaseFoundResult, metadataInstance, firstResultMessage, "MissingDatabase");
                return;
            }

            List<MetadataInstance> databasesInstanceToSearch; 

            // With no internal identifier, candidates are every metadata instance whose technology
            // or database-tools field matches the technology. Otherwise, candidates are the
            // instances carrying that metadata uid.
            if (string.IsNullOrEmpty(databaseElement.InternalIdentifiant))
            {
                List<long> metadataIdsForDatabases = GetMetadataIdsWithSpecificTechnology(databaseElement.Technology);
                databasesInstanceToSearch = GetMetadataInstances(metadataIdsForDatabases);
            }
            else
            {
                databasesInstanceToSearch = MetadataInstanceService.GetByMetadataUid(databaseElement.InternalIdentifiant);
            }

            foreach (MetadataInstance databaseInstance in databasesInstanceToSearch)
            {
                // Database names are compared exactly and case-sensitively, unlike the upper-cased
                // schema and procedure lookups.
                if (databaseInstance.GetName().Equals(databaseElement?.Name))
                {
                    if (databaseFoundResult == FoundResult.FoundOneInstance)
                    {
                        databaseFoundResult = FoundResult.FoundMultipleInstance;
                    }
                    databaseFoundResult = FoundResult.FoundOneInstance;
                    firstResultMessage = genericResultMessage;
                    // A fresh element with the candidate's own name and the original technology is
                    // what FindInstance searches with.
                    DatabaseElement databaseElement2 =  new DatabaseElement()
                    {
                        Technology = databaseElement.Technology,
                        Name = databaseInstance.GetName()
                    };
                
                    DatabaseElementForEngineMapping databaseEngineResult = FindInstance(DatabaseNameField, databaseElement2).FirstOrDefault();
                    ElementForEngineMapping.ElementForEngineMapping schemaEngineResult = null;

                    if (databaseEngineResult != null)
                    {
                        string techKey = databaseEngineResult.Instance.Id + "@" + schemaElement?.Name;
                        firstResultMessage += ("." + schemaElement?.Name);
                        schemaFoundResult = FoundResult.NotFoundInstance;

                        if (string.IsNullOrEmpty(schemaElement?.Name))
                        {
                            var childrenOfDatabaseAlreadyFound = databaseEngineResult.ChildElement;
                            if (childrenOfDatabaseAlreadyFound.Count == 1)
                            {
                                schemaElement.Name = GetDefaultSchema(databaseElement);
                                // Here the message is rebuilt from the generic prefix rather than
                                // appended to, which drops the "." added just above.
                                firstResultMessage = genericResultMessage + schemaElement.Name;
                            }
                            // There is no break in this loop, so the last schema with a non-null
                            // first entry is the one kept.
                            foreach (var child in childrenOfDatabaseAlreadyFound)
                            {
                                if (child.Value[0] != null)
                                {
                                    schemaEngineResult = child.Value[0];
                                    schemaFoundResult = FoundResult.FoundOneInstance;
                                }
                            }
                        }
                        else
                        {
                            if (databaseEngineResult.ChildElement.ContainsKey(schemaElement?.Name.ToUpper()))
                            {
                                schemaEngineResult = databaseEngineResult.ChildElement[schemaElement?.Name.ToUpper()][0];
                                schemaFoundResult = FoundResult.FoundOneInstance;
                            }
                            else
                            {
                                schemaFoundResult = FoundResult.NotFoundInstance;
                            }
                        }

                        if (schemaFoundResult == FoundResult.FoundOneInstance)
                        {
                            firstResultMessage += ("." + storedProcedure?.Name);
                            if (schemaEngineResult != null && schemaEngineResult.ChildElement.ContainsKey(storedProcedure.Name.ToUpper()))
                            {
                                ElementForEngineMapping.ElementForEngineMapping storedProcedureEngineResult = schemaEngineResult.ChildElement[storedProcedure.Name.ToUpper()][0];
                                // storedProcedureFoundResult persists across database candidates.
                                // A second candidate holding the procedure under the resolved
                                // schema turns the result into FoundMultipleInstance, while
                                // storedProcedureFound keeps the first match.
                                if (storedProcedureFoundResult == FoundResult.FoundOneInstance)
                                {
                                    storedProcedureFoundResult = FoundResult.FoundMultipleInstance;
                                }
                                else
                                {
                                    storedProcedureFoundResult = FoundResult.FoundOneInstance;
                                    storedProcedureFound = storedProcedureEngineResult;
                                }
                            }
                            // The scan over all schemas runs only while no procedure has been
                            // found in any candidate so far.
                            if (storedProcedureFoundResult == FoundResult.NotFoundInstance)
                            {
                                foreach (var schema in databaseEngineResult.ChildElement)
                                {
                                    if (schema.Value[0].ChildElement.ContainsKey(storedProcedure.Name.ToUpper()))
                                    {
                                        schemaEngineResult = schema.Value[0];

                                        if (schemaEngineResult == null ||
                                            !schemaEngineResult.ChildElement.ContainsKey(storedProcedure.Name.ToUpper()))
                                        {
                                            break;
                                        }
                                        ElementForEngineMapping.ElementForEngineMapping storedProcedureEngineResult = schemaEngineResult.ChildElement[storedProcedure.Name.ToUpper()][0];
                                        storedProcedureFoundResult = FoundResult.FoundOneInstance;
                                        // Same schema-segment rewrite as for tables, applied to
                                        // the stored procedure message.
                                        firstResultMessage = Regex.Replace(firstResultMessage, "." + schemaElement?.Name + ".", "." + schema.Key + ".");
                                        storedProcedureFound = storedProcedureEngineResult;
                                        break;

                                    }
                                }
                            }
                        }
                    }
                }
            }
            
            // Only a single match registers an association. FoundMultipleInstance skips it and
            // reaches the MissingStoredProcedure branch, where LogOtherResult reports it under
            // MultipleMetadataFound.
            if (storedProcedureFoundResult == FoundResult.FoundOneInstance)
            {
                RegisterAssociationToBeSaved(metadataInstance, storedProcedureFound.Instance, linkTerminationForMetadataInstance);
            }

            // databaseFoundResult stays NotFoundInstance when no candidate's name matched,
            // including when the candidate list is empty.
            if (databaseFoundResult != FoundResult.FoundOneInstance)
            {
                LogOtherResult(databaseFoundResult, metadataInstance, firstResultMessage, "MissingDatabase");
            }
            else if (schemaFoundResult != FoundResult.FoundOneInstance)
            {
                LogOtherResult(schemaFoundResult, metadataInstance, firstResultMessage, "MissingSchema");
            }
            else if (storedProcedureFoundResult != FoundResult.FoundOneInstance)
            {
                LogOtherResult(storedProcedureFoundResult, metadataInstance, firstResultMessage, "MissingStoredProcedure");
            }
        }
        catch (Exception e)
        {
            MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase()
            {
                Metadata = metadataInstance, 
                MessageComplement = storedProcedure?.Name, 
                ScheduleExecutionResultMessageId = ScheduleExecutionResultMessageService.GetByInternalName("ProcessingConnectivtyWarn").Id
            });
            Logger.Error(e.Message + " " + e.StackTrace);  
        }
    }

    /// <summary>
    /// Maps each given metadata id, as a string, to the ids of the metadata on the other end of its
    /// source associations. It returns null for null or empty input. For example, associations A1
    /// (source 5, target 9) and A2 (source 5, target 12) give {"5": [9, 12]}.
    /// </summary>
    protected Dictionary<string, List<long>> FindAllSourceForSemanticLayerObjectInDatabase(List<MetadataInstance> metadataInstances)
    {
        if (metadataInstances == null || !metadataInstances.Any())
        {
            return null;
        }
        // Association ids come from instance elements of the given metadata on the source
        // termination. They are deduplicated so that each association is loaded once.
        List<long> associationIds = AssociationInstanceElementService.GetByMetadataIdsAndLinkTerminationIds(
                metadataInstances.Select(m => m.Id!.Value)
                    .ToList(), SourceLinkTermination.SingleItemAsEnumerable().Select(lt => lt.Id!.Value)
                    .ToList())
            .Select(ai => ai.AssociationId!.Value).Distinct().ToList();
        List<AssociationInstance> sourceInstanceElementOnDatabase = AssociationInstanceService.GetByIdsFromDataBase(associationIds);
        // Each association is grouped by the metadata on its source termination, and contributes
        // the first of its elements on any other termination as the value.
        return sourceInstanceElementOnDatabase
            .GroupBy(ai => ai.InstanceElements.FirstOrDefault(ie =>
                ie.ElementDefinition.AssociationLinkTerminationId == SourceLinkTermination.Id).MetadataId!.Value)
            .ToDictionary(e => e.Key.ToString() , e => e.Select(ai => ai.InstanceElements.FirstOrDefault(ie =>
                     ie.ElementDefinition.AssociationLinkTerminationId != SourceLinkTermination.Id).MetadataId!.Value)
                 .ToList());
    }

    /// <summary>
    /// Adds one warning for NotFoundInstance or FoundMultipleInstance; FoundOneInstance does
    /// nothing.
    /// </summary>
    protected void LogOtherResult(FoundResult foundResult, MetadataInstance metadataInstance, string complementMessage, string notFoundMessageKey)
    {
        if (foundResult == FoundResult.NotFoundInstance)
        {
            // The key joins metadata id, path and message key, for example
            // "42@Db1(T).dbo.Orders@MissingSchema". A repeat for the same metadata and path is
            // skipped for as long as TreatedWarnings holds the key.
            string notFoundWarningKey = $"{metadataInstance.Id}@{complementMessage}@{notFoundMessageKey}";
            if (!TreatedWarnings.Contains(notFoundWarningKey))
            {
                MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase()
                {
                    Metadata = metadataInstance,
                    MessageComplement = complementMessage,
                    ScheduleExecutionResultMessageId =
                        ScheduleExecutionResultMessageService.GetByInternalName(notFoundMessageKey).Id
                });
                TreatedWarnings.Add(notFoundWarningKey);
                Logger.Warn("The metadata " + complementMessage +
                                  " was not found in the database, the specific alogorithm for columns has been aborted ");
            }
        }
        else if (foundResult == FoundResult.FoundMultipleInstance)
        {
            // Multiple matches always use the MultipleMetadataFound message, whatever
            // notFoundMessageKey was passed.
            string multipleInstanceFoundKey = $"{metadataInstance.Id}@{complementMessage}@MultipleMetadataFound";
            if (!TreatedWarnings.Contains(multipleInstanceFoundKey))
            {
                MappingEngineResult.WarningScheduledMetadata.Add(new ScheduleExecutionResultBase()
                {
                    Metadata = metadataInstance,
                    MessageComplement = complementMessage,
                    ScheduleExecutionResultMessageId =
                        ScheduleExecutionResultMessageService.GetByInternalName("MultipleMetadataFound").Id
                });
                TreatedWarnings.Add(multipleInstanceFoundKey);
                Logger.Warn("The metadata " + complementMessage +
                                  " was find on multiple instance in the database, the specific alogorithm for columns has been aborted ");
            }
        }
    }

    /// <summary>
    /// Returns the ids of metadata whose database technology field equals the key, together with
    /// those whose database-tools field holds the value list choice id in brackets. For example,
    /// choice id 7 is searched as "[7]".
    /// </summary>
    private List<long> GetMetadataIdsWithSpecificTechnology(string technologyKey)
    {
        List<long> result = new List<long>();
        // The technology field is optional; when it is null, only the database-tools search
        // contributes ids.
        if (DatabaseTechnologyField != null)
        {
            var stringTechnologyFound =_fieldValueSearchService.GetAllForFieldsAndValue(new List<long>(){DatabaseTechnologyField.Id.Value}, technologyKey);
            result = stringTechnologyFound.Select(fv => fv.MetadataId.Value).ToList();
        }
        
        var databaseTools = _fieldValueSearchService.GetAllForFieldsAndValue(new List<long>() { DatabaseToolsTechnologyField.Id.Value }, $"[{GetTechnologyValueListChoiceId(technologyKey)}]");
        List<long> listDbToolsTechnologyId = databaseTools.Select(fv => fv.MetadataId.Value).ToList();
       // Union merges both lists without duplicates.
       return result.Union(listDbToolsTechnologyId).Distinct().ToList(); ;
    }
    
}
