/*
 * Holds one page of association instances with the total association and page counts; the instance
 * list starts empty, so it is not null after construction.
 */
using CalreVik.Front.UI.Areas.Api.Models.AssociationInstance;

namespace CalreVik.Front.UI.Areas.Api.Models.AssociationDefinition
{
    public class ApiAssociationListModel
    {
        public long NumberOfAssociation { get; set; }
        public long NumberOfPages { get; set; }
        public List<ApiAssociationInstanceModel> AssociationInstances { get; set; }




        public ApiAssociationListModel()
        {
            AssociationInstances = new List<ApiAssociationInstanceModel>();
        }
    }
}
