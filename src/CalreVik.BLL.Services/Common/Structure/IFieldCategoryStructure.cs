/*
 * Declares a settable FieldCategory and a get-only enumeration of Fields, with AddField as the
 * declared way to add to it.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Common.Structure;

public interface IFieldCategoryStructure
{
    FieldCategory FieldCategory { get; set; }
    IEnumerable<Field> Fields { get; }

    void AddField(Field field);
}
