/*
 * Table node of the engine-mapping tree; it adds nothing but the key field, which every child it
 * appends inherits.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Common.ElementForEngineMapping
{
    class TableElementForEngineMapping : ElementForEngineMapping
    {
        #region Constructor

        public TableElementForEngineMapping(MetadataInstance instance, Field fieldKey)
            : base(instance, fieldKey)
        {
        }

        #endregion
    }
}
