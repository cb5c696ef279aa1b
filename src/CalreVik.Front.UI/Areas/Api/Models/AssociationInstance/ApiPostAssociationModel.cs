/*
 * Holds a reference-data flag and a list of posted field values, which the constructor starts as
 * empty.
 */
namespace CalreVik.Front.UI.Areas.Api.Models.AssociationInstance
{
    public class ApiPostAssociationModel
    {

        public bool IsReferenceData { get; set; }
        public List<Field.ApiPostFieldValueModel> FieldValues { get; set; }


        public ApiPostAssociationModel()
        {
            FieldValues = new List<Field.ApiPostFieldValueModel>();
        }


    }
}
