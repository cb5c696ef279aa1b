/*
 * Leaf node of the engine-mapping tree that adds a list of source ids and gives its base a null
 * key field.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping
{
    class FinalElementForEngineMapping : ElementForEngineMapping
    {
        public List<long> SourceIds;

        #region Constructor

        public FinalElementForEngineMapping(MetadataInstance instance, List<long> sourceIds)
            : base(instance, null)
        {
            SourceIds = sourceIds;
        }
        #endregion
    }
}
