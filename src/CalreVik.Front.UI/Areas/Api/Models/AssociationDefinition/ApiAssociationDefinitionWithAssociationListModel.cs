/*
 * Wraps a page of associations together with the id of the association definition it belongs to,
 * built from an existing ApiAssociationListModel.
 */
using CalreVik.Front.UI.Areas.Api.Models.AssociationInstance;

namespace CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition
{
    public class ApiAssociationDefinitionWithAssociationListModel : ApiAssociationListModel
    {
        public long AssociationDefinitionId { get; set; }

        /// <summary>
        /// The new model shares the origin's AssociationInstances list rather than copying it;
        /// AssociationDefinitionId stays 0 until the caller sets it.
        /// </summary>
        public static ApiAssociationDefinitionWithAssociationListModel CopyToApiAssociationDefinitionWithAssociationListModel(ApiAssociationListModel origin)
        {
            return new ApiAssociationDefinitionWithAssociationListModel
            {
                NumberOfPages = origin.NumberOfPages,
                NumberOfAssociation = origin.NumberOfAssociation,
                AssociationInstances = origin.AssociationInstances

            };
        }
    }
}
