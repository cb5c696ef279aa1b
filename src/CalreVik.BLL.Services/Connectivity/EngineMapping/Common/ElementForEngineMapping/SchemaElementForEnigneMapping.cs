/*
 * Schema node of the engine-mapping tree; it adds nothing and leaves the key field null, so
 * children it appends get none.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping
{
    class SchemaElementForEnigneMapping : ElementForEngineMapping
    {
        #region Constructor

        public SchemaElementForEnigneMapping(MetadataInstance instance)
            : base(instance)
        {
        }

        #endregion
    }
}
