/*
 * Describes a metadata type's structure as field categories that each carry rights, and derives
 * from those rights which fields may be written and which may be read.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Common.Structure;

namespace CalreVik.BLL.Services.Meta.Structure
{
    public class MetadataStructure : MetadataStructureBase<MetadataFieldCategoryStructure>
    {
        public MetadataType MetadataType { get; set; }

        public IEnumerable<Field> AllWritableFields()
        {
            // True when every category other than "Internal" grants extended edition, or grants
            // edition and has no mandatory field requiring extended edition; with no such
            // categories it is true.
            var userHasRightOnAllMandatoryFields = 
                this.FieldCategories.Where(fc => fc.FieldCategory.InternalName != "Internal")
                                    .All(fc => fc.MetadataRights.AllowExtendedEdition || 
                                               (fc.MetadataRights.AllowEdition && fc.Fields.Where(f => f.IsMandatory).All(f => !f.RequireExtendedEdition)));

            // A field is writable when its category's rights match its edition level, and extended
            // edition does not imply plain edition; "Internal" fields are also writable when the
            // flag above holds, so one category allowing only edition with a mandatory extended
            // field leaves them to their own rights.
            return FieldCategories.SelectMany(fc => fc.Fields.Where(f => ((f.RequireExtendedEdition && fc.MetadataRights.AllowExtendedEdition) ||
                                                                          (!f.RequireExtendedEdition  && fc.MetadataRights.AllowEdition)      ||
                                                                          (fc.FieldCategory.InternalName == "Internal" && userHasRightOnAllMandatoryFields))));
        }

        public IEnumerable<Field> AllReadableFields()
        {
            // Keeps only visible fields of categories granting read; read rights play no part in
            // the writable set.
            return FieldCategories.Where(fc => fc.MetadataRights.AllowRead)
                                  .SelectMany(fc => fc.Fields)
                                  .Where(f => f.IsVisible);
        }
    }
}
