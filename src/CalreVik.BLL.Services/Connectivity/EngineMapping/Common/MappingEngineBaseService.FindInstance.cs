/*
 * Resolves a database element into DatabaseElementForEngineMapping trees, using stored metadata or
 * instances already produced in the current mapping run. FindInstance first turns the element's
 * name and technology into matching metadata ids, cached in _dicOfDatabaseIds. It then builds one
 * mapping per database and links two levels of descendants through LinkParentAndChild. The
 * finished list is cached in _dicOfDatabasesOfEngineMapping under the same key, so repeated calls
 * for one name and technology reuse earlier work. GetMetaDataUidOrCOmpositeKey supplies the string
 * that pairs each parent with its children.
 */
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Framework.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    public abstract partial class MappingEngineBaseService
    {
        /// <summary>
        /// Returns the cached or newly built mappings for the element, or null when nothing stored
        /// or in memory matches; that null is not cached, so a later call searches again.
        /// </summary>
        protected List<DatabaseElementForEngineMapping> FindInstance(Field field, DatabaseElement databaseElement)
        {
            // Name "SALES" with technology "Oracle" gives "SALES|Oracle"; a null element gives
            // "|", which is the key used by the schedule path below.
            var key = databaseElement?.Name + "|"+ databaseElement?.Technology;
            if (_dicOfDatabasesOfEngineMapping.ContainsKey(key))
                return _dicOfDatabasesOfEngineMapping[key];
            List<long> databaseIds = new List<long>();
            List<DatabaseElementForEngineMapping> databaseElementForEngineMapping = new List<DatabaseElementForEngineMapping>();
            // Id lookup runs only once per key and only for a named element; unnamed elements fall
            // through to the schedule ids.
            if (!_dicOfDatabaseIds.ContainsKey(key) && databaseElement!=null && !string.IsNullOrEmpty(databaseElement.Name))
            {
                var metadataOfTechno = GetMetadataIdsWithSpecificTechnology(databaseElement.Technology);
                List<long> metaDatasWithname;
                // For Oracle, a user that differs from the database name is searched first, in the
                // user field, rather than the name.
                if (databaseElement.Technology=="Oracle" && !string.IsNullOrEmpty(databaseElement.User) && databaseElement.Name!=databaseElement.User)
                {
                    List<FieldValue> fieldValues = _fieldValueSearchService.GetAllForFieldsAndValue(new List<long> { this.DatabaseUserField.Id.Value }, databaseElement.User); 
                    List<long> metaDatasWithUsername=fieldValues.Select(fv => fv.MetadataId.Value).ToList();
                    List<FieldValue> fieldValuesName = _fieldValueSearchService.GetAllForFieldsAndValue(new List<long> { field.Id.Value }, databaseElement.Name);
                    var fieldValuesNameIds = fieldValuesName.Select(fv => fv.MetadataId.Value).ToList();
                    metaDatasWithname = metaDatasWithUsername.Intersect(metadataOfTechno).ToList();
                    // OrderBy is stable, so ids that also carry the name move to the front and
                    // keep their order: [7,3,9] with name ids {9} becomes [9,7,3].
                    metaDatasWithname = metaDatasWithname.OrderBy(id => fieldValuesNameIds.Contains(id) ? 0 : 1).ToList();
                    if (!metaDatasWithname.Any())
                    {

                        // Fallback: looks for metadata whose name field holds the user value, then
                        // keeps only ids that GetMetadataInstances returns.
                        var fieldValuesUsername = _fieldValueSearchService.GetAllForFieldsAndValue(new List<long> { field.Id.Value }, databaseElement.User);
                        var metaDatasWitUsername= fieldValuesUsername.Select(fv => fv.MetadataId.Value).ToList();
                        metaDatasWithname = metaDatasWitUsername.Intersect(metadataOfTechno).ToList();
                        metaDatasWithname = GetMetadataInstances(metaDatasWithname).Select(m => m.Id.Value).ToList();
                    }
                }
                else
                {
                    // Ids must both carry the name in the given field and belong to the element's
                    // technology.
                    var fieldValues = _fieldValueSearchService.GetAllForFieldsAndValue(new List<long> { field.Id.Value }, databaseElement.Name);
                    var metaDatasWitName = fieldValues.Select(fv => fv.MetadataId.Value).ToList();
                    metaDatasWithname = metaDatasWitName.Intersect(metadataOfTechno).ToList();
                    metaDatasWithname = GetMetadataInstances(metaDatasWithname).Select(m => m.Id.Value).ToList();

                }


                // An empty list is cached too, so the in-memory search below is reached on later
                // calls without querying again.
                _dicOfDatabaseIds.Add(key, metaDatasWithname);

            }

            if(databaseElement!=null && !string.IsNullOrEmpty(databaseElement.Name))
                databaseIds = _dicOfDatabaseIds[key];
            else if (DatabaseNeededForSchedule!=null && DatabaseNeededForSchedule.Count>0)
            {
                // Schedule entries are converted with Convert.ToInt64, so each must be convertible
                // to a long or the call throws.
                foreach (var database in DatabaseNeededForSchedule)
                {
                    databaseIds.Add(Convert.ToInt64(database));
                }

            }
            else
            {
                // Neither a named element nor schedule ids are available, so the call fails
                // instead of returning a result.
                Logger.Warn ("Not Possible to findInstance database");
				throw new Exception ("Not Possible to findInstance database");
            }
            // Only the named path can leave this list empty, so databaseElement is non-null inside
            // this block.
            if (databaseIds.Count == 0)
            {
                var metadataInstancesInMemory = this.MappingEngineResult.AddSuccessMetadataInstance. Where (mi=>mi.MetadataTypeId == this.MetadataTypeDatabase.Id);
                
                // An internal identifier takes precedence and is matched against MetadataUid;
                // otherwise the active name value in the default language is compared.
                var database = string.IsNullOrEmpty(databaseElement.InternalIdentifiant) ? metadataInstancesInMemory.FirstOrDefault(db => db.FieldValues.GetActiveFieldValue(this.DatabaseNameField, this.DefaultLanguage.Id, true)?.Value == databaseElement.Name) : metadataInstancesInMemory.FirstOrDefault(db => db.MetadataUid == databaseElement.InternalIdentifiant);
                if (database == null)
                {
                    return null;
                }

                databaseElementForEngineMapping.Add(new DatabaseElementForEngineMapping(database));

                // The database-to-schema parent-child definition restricts the in-memory
                // associations to those linking this database to its schemas.
                var associationDefBaseSchemaId = AssociationDefinitionSearchService.GetParentChildAssociationDefinitionFor(MetadataTypeDatabase, MetadataTypeSchema, true).Id;
                var associationInstanceElements = this.MappingEngineResult.AddSuccessAssociationInstance.Where(ai => ai.InstanceElements.Any(ie => ie.Metadata == database && ai.AssociationDefinitionId == associationDefBaseSchemaId)).
                    Select(ai => (ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.MetadataTypeId == this.MetadataTypeSchema.Id)));
                var relatedSchema=associationInstanceElements.Select(ie => ie.Metadata).ToList();
                Dictionary<string, List<MetadataInstance>> metadataInstances = new Dictionary<string, List<MetadataInstance>>();
                metadataInstances.Add(GetMetaDataUidOrCOmpositeKey(database), relatedSchema);
                var parentForEngineMappings = LinkParentAndChild(new List<ElementForEngineMapping.ElementForEngineMapping> { databaseElementForEngineMapping [0]}, metadataInstances);
                // Second level: associations whose parent-termination element is one of those
                // schemas, grouped by that schema's key and mapped to the metadata on the other
                // side.
                var childMetaDataInstances = this.MappingEngineResult.AddSuccessAssociationInstance.Where(ai => ai.InstanceElements.Any(ie => ie.ElementDefinition.AssociationLinkTerminationId == this.ParentLinkTermination.Id && relatedSchema.Any(s=>s == ie.Metadata)))
                    .GroupBy(ai => GetMetaDataUidOrCOmpositeKey(ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId == ParentLinkTermination.Id).Metadata))
                    .ToDictionary(e => e.Key, e => e.Select(ai => ai.InstanceElements.FirstOrDefault(ie => ie.ElementDefinition.AssociationLinkTerminationId != ParentLinkTermination.Id).Metadata).ToList());
                // Links the second level under the schemas returned by the first
                // LinkParentAndChild call.
                LinkParentAndChild(parentForEngineMappings, childMetaDataInstances);

                _dicOfDatabasesOfEngineMapping.Add(key, databaseElementForEngineMapping);
                return databaseElementForEngineMapping;
            }
            if (!_dicOfDatabasesOfEngineMapping.ContainsKey(key))
            {

                var metadataInstances = GetMetadataInstances(databaseIds);
                foreach (var instance in metadataInstances)
                {
                    DatabaseElementForEngineMapping mapping = new DatabaseElementForEngineMapping(instance);

                    // Children are searched for all databaseIds at once; LinkParentAndChild
                    // attaches only those keyed by this instance's uid or composite key.
                    var childMetaDataInstances = FindMetadataInDatabase(databaseIds, ChildLinkTermination);
                    var parentForEngineMappings = LinkParentAndChild(new List<ElementForEngineMapping.ElementForEngineMapping> { mapping }, childMetaDataInstances);
                    var mappingIdsforParent = childMetaDataInstances.SelectMany(s => s.Value.Select(mi => mi.Id.Value)).ToList();
                    // Grandchildren are found from the ids of every child just found, then linked
                    // under the children returned above.
                    var childMetaDataInstances2 = FindMetadataInDatabase(mappingIdsforParent, ChildLinkTermination);
                    LinkParentAndChild(parentForEngineMappings, childMetaDataInstances2);
                    databaseElementForEngineMapping.Add(mapping);
                }
                _dicOfDatabasesOfEngineMapping.Add(key, databaseElementForEngineMapping);

            }


            // Reads back from the cache so the value returned is the one stored under the key.
            databaseElementForEngineMapping = _dicOfDatabasesOfEngineMapping[key];

            return databaseElementForEngineMapping;
        }

        /// <summary>
        /// Attaches each parent's children by key and returns the elements one level down, ready to
        /// be passed back in as parents for the next level.
        /// </summary>
        private List<ElementForEngineMapping.ElementForEngineMapping> LinkParentAndChild(List<ElementForEngineMapping.ElementForEngineMapping> parentsForEngineMappings, Dictionary<string, List<MetadataInstance>> childInstances)
        {
            var parentForEngineMappings = new List<ElementForEngineMapping.ElementForEngineMapping>();
            foreach (var parenForEngineMapping in parentsForEngineMappings)
            {
                var parentMetadataUid = GetMetaDataUidOrCOmpositeKey(parenForEngineMapping.Instance);
                // Parents without an entry in childInstances get no children and contribute
                // nothing to the returned list.
                if (childInstances.ContainsKey(parentMetadataUid))
                {
                    parenForEngineMapping.AddElement(childInstances[parentMetadataUid]);
                    // Flattens every element now held in the parent's ChildElement into the next
                    // level's parent list.
                    parentForEngineMappings.AddRange(parenForEngineMapping.ChildElement.SelectMany(e => e.Value).ToList());
                }


            }
            return parentForEngineMappings;
        }

        /// <summary>
        /// MetadataUid is the key unless it is null or empty; then CompositeKey is used, so both
        /// sides of a link must fall back the same way to match.
        /// </summary>
        private string GetMetaDataUidOrCOmpositeKey(MetadataInstance metadataInstance)
        {
            if (string.IsNullOrEmpty(metadataInstance.MetadataUid))
                return metadataInstance.CompositeKey;
            else
                return metadataInstance.MetadataUid;
        }

        private string GetDefaultSchema(DatabaseElement databaseElement)
        {
			if (databaseElement == null)
			{
				return string.Empty;
			}
            // Technology is matched case-sensitively against exact strings, so an unlisted
            // spelling such as "oracle" falls to the default and yields an empty string.
            switch (databaseElement.Technology)
			{
                case "BigQuery":
                    // BigQuery, Oracle and MongoDB use the database name itself as the default
                    // schema.
                    return databaseElement?.Name;
				case "Oracle":
					return databaseElement?.Name;
				case "MongoDB":
					return databaseElement?.Name;
				case "SapHana":
					return "Public";
				case "Snowflake":
				// Both capitalisations of Snowflake map to "Public".
				case "snowflake":
					return "Public";
				case "SqlServer":
				case "DedicatedSqlPool":
				case "Sql Server":
					return "Dbo";
				case "Starburst":
					return "default";
				default:
					return string.Empty;
			}
		}
		
    }
}
