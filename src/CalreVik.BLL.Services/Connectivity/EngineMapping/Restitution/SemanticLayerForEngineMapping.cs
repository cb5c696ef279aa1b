/*
 * Holds one semantic layer's child objects for the restitution engine, grouped by uid.
 * AddSemanticLayerObject fills the inherited ChildElement from the layer's children and their
 * stored source ids. GetSemanticLayerObject returns one of those groups typed as semantic-layer
 * objects, and it must use the same upper-casing as the build for the keys to match.
 */
using System.Collections.Generic;
using System.Linq;

using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping;

using Newtonsoft.Json;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Restitution
{
    class SemanticLayerForEngineMapping : ElementForEngineMapping
    {
        #region Constructor

        public SemanticLayerForEngineMapping(MetadataInstance instance, Field fieldKey) : base(instance, fieldKey)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the children from scratch. Uids that differ only in case fall into one group
        /// under their upper-cased key.
        /// </summary>
        public void AddSemanticLayerObject(List<MetadataInstance> instances, ILanguage language, Dictionary<string, List<long>> dicOfSourceIds, Field ObjectQualificationField, long currentLanguage)
        {
            ChildElement.Clear();
            // Each key is the child's active value for the key field in the given language.
            foreach (KeyValuePair<string, List<MetadataInstance>> kvp in instances.GroupBy(instance => instance.FieldValues.GetActiveFieldValue(_fieldKey, language.Id, false).Value.ToUpper())
                .ToDictionary(elt => elt.Key.ToUpper(), elt => elt.ToList()))
            {
                List<ElementForEngineMapping> list = new List<ElementForEngineMapping>();
                foreach (MetadataInstance instance in kvp.Value)
                {
                    List<long> sourceIds = new List<long>();

                    // Source ids are keyed by the child id as a string; a child with no entry gets
                    // an empty list.
                    if (dicOfSourceIds.ContainsKey(instance.Id.Value.ToString()))
                    {
                        sourceIds = dicOfSourceIds[instance.Id.Value.ToString()];
                    }
                    SemanticLayerObjectForEngineMapping semanticLayerObjectForEngineMapping =
                        new SemanticLayerObjectForEngineMapping(instance, sourceIds, ObjectQualificationField, currentLanguage);
                    list.Add(semanticLayerObjectForEngineMapping);
                }
                ChildElement.Add(kvp.Key, list);
            }

        }

        public List<SemanticLayerObjectForEngineMapping> GetSemanticLayerObject(string uid)
        {
            // Upper-casing the uid matches the keys built in AddSemanticLayerObject, so lookups
            // ignore case.
            List<ElementForEngineMapping> listUncast = ChildElement[uid.ToUpper()];

            List<SemanticLayerObjectForEngineMapping> list = new List<SemanticLayerObjectForEngineMapping>();

            foreach (ElementForEngineMapping element in listUncast)
            {
                // AddSemanticLayerObject creates every child as a
                // SemanticLayerObjectForEngineMapping, so the cast holds for lists built there.
                list.Add((SemanticLayerObjectForEngineMapping)element);
            }
            return list;
        }

        #endregion
    }
}
