/*
 * Database-level node for engine mapping; it adds nothing to its base and only hands the given
 * metadata instance to the base constructor.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping
{
    public class DatabaseElementForEngineMapping : ElementForEngineMapping
    {
        #region Constructors
        public DatabaseElementForEngineMapping(MetadataInstance instance) : base(instance)
        {
        }
        #endregion
    }
}
