/*
 * Pairs the field values of one association instance with its association definition id, as plain
 * settable properties.
 */
using CalreVik.BLL.Core.Collections.Fields;

namespace CalreVik.BLL.Services.Meta.Import
{
    public class AssociationInstanceInfos
    {

 #region Constructor

        public AssociationInstanceInfos()
        {
        }

#endregion

        #region Properties

        public FieldValueCollection FieldValueCollection { get; set; }

        public long AssociationDefinitionId { get; set; }
    

        #endregion
    }
}
