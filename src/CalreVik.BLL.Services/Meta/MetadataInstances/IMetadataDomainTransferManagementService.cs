using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.MetadataInstances
{
    /// <summary>
    /// Moves metadata instances between domains. Results use MetadataInstanceResultEnum, including
    /// NoMetadataToTransfer.
    /// </summary>
    public interface IMetadataDomainTransferManagementService
    {
        /// <summary>
        /// Transfer a list of metadata instances to a given Domain.
        /// </summary>
        /// <param name="metadataInstances">List of metadata instances to transfer.</param>
        /// <param name="domain">New domain for metadata instances.</param>
        /// <param name="updateUserId">Identifier for person in charge of update.</param>
        /// <returns>Status of full transfer.</returns>
        MetadataInstanceResultEnum TransferMetadataToGivenDomain(List<MetadataInstance> metadataInstances, Domain domain, long updateUserId);

        /// <summary>
        /// Transfer all metadata to a given Domain.
        /// </summary>
        /// <param name="domainFromId">The Identifier for first domain to transfer.</param>
        /// <param name="domainToId">The Identifier for second domain to receive metadatas of the first domain.</param>
        /// <param name="updateUserId">Identifier for person in charge of update.</param>
        /// <returns>Status of transfer.</returns>
        MetadataInstanceResultEnum TransferAllMetadataFromDomain(long? domainFromId, long? domainToId, long updateUserId);
    }
}
