/*
 * A column element adds nothing to FinalElementForEngineMapping: it only passes the metadata
 * instance and source ids to the base constructor.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common
{
    class ColumnElementForEngineMapping : FinalElementForEngineMapping
    {
        public ColumnElementForEngineMapping(MetadataInstance instance, List<long> sourceIds) : base (instance, sourceIds)
        {
        }

    }
}
