using CalreVik.BLL.Core.Entities.RecycleBin;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.RecycleBin
{
    /// <summary>
    /// Centralized Recycle bin management
    /// </summary>
    public interface IDeletionManagementService
    {
        /// <summary>
        /// Using the fill method, GenerateDeletion generate a Deletion for a given deletionTypeKey performing some data computation
        /// in specific cases on cut or merge METADATA_DELETE_CAUSE
        /// Call GenerateDeletionsForMetadataInstances(new List<long>() { metadataId }, deletionTypeKey).Single().Value <=> GenerateDeletion()
        /// </summary>
        /// <param name="deletionTypeKey">For now only Constants.DeletionType.METADATA_DELETE_CAUSE</param>
        /// <returns></returns>
        Deletion GenerateDeletion(string deletionTypeKey, long? scheduleExecutionId = null);

        /// <summary>
        /// Using the fill method, GenerateDeletion generate a Deletion for each metadataInstance of the list given (Performance)
        /// with the given deletionTypeKey performing some data computation in specific cases on cut or merge METADATA_DELETE_CAUSE
        /// Call GenerateDeletionsForMetadataInstances(new List<long>() { metadataId }, deletionTypeKey).Single().Value <=> GenerateDeletion()
        /// </summary>
        /// <param name="metadataIds">Metadata instances to delete (given in parameters of the GenerateDeletionsForMetadataInstances method)</param>
        /// <param name="deletionTypeKey">For now only Constants.DeletionType.METADATA_DELETE_CAUSE</param>
        Dictionary<long, Deletion> GenerateDeletionsForMetadataInstances(List<long> metadataIds, string deletionTypeKey);
    }
}
