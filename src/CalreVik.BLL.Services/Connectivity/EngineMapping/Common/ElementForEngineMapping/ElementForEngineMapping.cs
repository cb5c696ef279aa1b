/*
 * Builds a tree of metadata instances for engine mapping, where each node holds its instance and
 * child lists keyed by upper-cased text. AppendElements adds one child per new instance name and
 * passes the key field down to it. AddFinalElement instead fills the map with leaf nodes that
 * carry source ids. AddElement and AddFinalElement clear existing children first, so only
 * AppendElements adds to what is already there.
 */
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping
{
    public class ElementForEngineMapping
    {
        public readonly MetadataInstance Instance;
        /// <summary>
        /// Keys are upper-cased names or field values; see AppendElements and AddFinalElement.
        /// </summary>
        public readonly Dictionary<string, List<ElementForEngineMapping>> ChildElement;
        /// <summary>
        /// Handed to every child that AppendElements creates; it is null under the single-argument
        /// constructor, so those children get null too.
        /// </summary>
        protected readonly Field _fieldKey;

        #region Constructor

        public ElementForEngineMapping(MetadataInstance instance, Field fieldKey)
        {
            Instance = instance;
            _fieldKey = fieldKey;
            ChildElement = new Dictionary<string, List<ElementForEngineMapping>>();
        }
        public ElementForEngineMapping(MetadataInstance instance)
        {
            Instance = instance;
            ChildElement = new Dictionary<string, List<ElementForEngineMapping>>();
        }

        #endregion

        #region Public fonctions

        /// <summary>
        /// This replaces all children with leaf nodes grouped by the active value of field in the
        /// given language. Instances whose values differ only in case share one group.
        /// </summary>
        public void AddFinalElement(List<MetadataInstance> instances, ILanguage language, Dictionary<string, List<long>> dicOfSourceIds, Field field)
        {
            ChildElement.Clear();
            // For example, the values "abc" and "ABC" become one key "ABC" that holds both
            // instances.
            var groupeElement = instances.GroupBy(instance => instance.FieldValues.GetActiveFieldValue(field,language.Id).Value.ToUpper())
                                                                .ToDictionary(id => id.Key.ToUpper(), elt => elt.ToList());

            foreach (KeyValuePair<string, List<MetadataInstance>> elt in groupeElement)
            {
                List<ElementForEngineMapping> listElementForEngineMapping = new List<ElementForEngineMapping>();
                foreach (MetadataInstance key in elt.Value)
                {
                    // An instance with no id, or with an id absent from dicOfSourceIds, gets an
                    // empty list; otherwise the dictionary's own list is shared.
                    List<long> listSourceId = new List<long>();
                    if (key.Id != null)
                    {
                        if (dicOfSourceIds.ContainsKey(key.Id.Value.ToString()))
                        {
                            listSourceId = dicOfSourceIds[key.Id.Value.ToString()];
                        }
                    }

                    listElementForEngineMapping.Add(new FinalElementForEngineMapping(key, listSourceId));
                }
                ChildElement.Add(elt.Key.ToUpper(), listElementForEngineMapping);
            }
        }

        public void AddElement(List<MetadataInstance> instances)
        {
            ChildElement.Clear();
            AppendElements(instances);
        }

        public void AppendElements(List<MetadataInstance> instances)
        {
            foreach (MetadataInstance instance in instances)
            {
                // Null instances are skipped, and the first instance with a given upper-cased name
                // is kept while later ones are ignored.
                if (instance != null && !ChildElement.ContainsKey(instance.GetName().ToUpper()))
                {
                    List<ElementForEngineMapping> elements = new List<ElementForEngineMapping>();
                    elements.Add(new ElementForEngineMapping(instance, _fieldKey));
                    ChildElement.Add(instance.GetName().ToUpper(), elements);
                }
            }
        }

        #endregion
    }
}
