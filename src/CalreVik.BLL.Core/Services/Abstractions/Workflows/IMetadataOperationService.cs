/*
 * Declares a contract over MetadataOperation entities. Reads, parameter-element members and
 * existence checks come from the three inherited interfaces; this one adds cache clearing, saving
 * one or many, and physical deletion by entity, id or list.
 */
using CalreVik.BLL.Core.Entities.Workflows;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Workflows
{
    public interface IMetadataOperationService : IParameterElementService<MetadataOperation>, IDataReadService<MetadataOperation>, IFindExisting
    {
        void ClearCache();
        void Save(CalreVik.BLL.Core.Entities.Workflows.MetadataOperation metadataOperation);
        void SaveList(IList<CalreVik.BLL.Core.Entities.Workflows.MetadataOperation> metadataOperations);
        void DeletePhysical(CalreVik.BLL.Core.Entities.Workflows.MetadataOperation metadataOperation);
        void DeletePhysical(long metadataOperationId);
        void DeleteListPhysical(IList<CalreVik.BLL.Core.Entities.Workflows.MetadataOperation> metadataOperations);
    }
}
