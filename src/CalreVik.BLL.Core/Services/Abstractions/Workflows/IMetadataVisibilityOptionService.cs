/*
 * Declares a contract over MetadataVisibilityOption entities. It takes reads, parameter-element
 * members and existence checks from its inherited interfaces, and adds cache clearing, saving one
 * or many, and physical deletion by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IMetadataVisibilityOptionService : IParameterElementService<CalreVik.BLL.Core.Entities.Workflows.MetadataVisibilityOption>, IDataReadService<CalreVik.BLL.Core.Entities.Workflows.MetadataVisibilityOption>, IFindExisting
    {
        void ClearCache();
        void Save(CalreVik.BLL.Core.Entities.Workflows.MetadataVisibilityOption metadataVisibilityOption);
        void SaveList(IList<CalreVik.BLL.Core.Entities.Workflows.MetadataVisibilityOption> metadataVisibilityOptions);
        void DeletePhysical(CalreVik.BLL.Core.Entities.Workflows.MetadataVisibilityOption metadataVisibilityOption);
        void DeletePhysical(long metadataVisibilityOptionId);
        void DeleteListPhysical(IList<CalreVik.BLL.Core.Entities.Workflows.MetadataVisibilityOption> metadataVisibilityOptions);
    }
}
