/*
 * Field category management through the shared read, parameter-element and find-existing
 * contracts, with cache clearing, save and physical delete in single or list form, and
 * GetMaxDisplayOrder returning an int.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IFieldCategoryService : IParameterElementService<FieldCategory>, IDataReadService<FieldCategory>, IFindExisting
    {

        void ClearCache();

        void Save(FieldCategory fieldCategory);
        void SaveList(IList<FieldCategory> fieldCategories);
        void DeletePhysical(FieldCategory fieldCategory);
        void DeleteListPhysical(IList<FieldCategory> fieldCategories);
        int GetMaxDisplayOrder();


    }
}
