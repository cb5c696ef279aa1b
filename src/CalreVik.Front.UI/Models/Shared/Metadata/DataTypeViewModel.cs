/*
 * Flat view model that copies a data type's id, internal name, label and description. Load reads
 * Id.Value, so the data type must carry an id.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Models.Shared.Metadata
{
    public class DataTypeViewModel
    {
        public long Id { get; set; }

        public string InternalName { get; set; }

        public string Label { get; set; }

        public string InternalDescription { get; set; }

        public void Load(DataType dataType)
        {
            Id = dataType.Id.Value;
            InternalName = dataType.InternalName;
            Label = dataType.GetLabel();
            InternalDescription = dataType.GetDescription();
        }
    }
}
