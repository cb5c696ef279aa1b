using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;

namespace CalreVik.BLL.Services.Meta.MetadataInstances
{
    /// <summary>
    /// Builds the hierarchy criteria used to find what a cascade deletion of the given metadata
    /// type reaches.
    /// </summary>
    public interface IMetadataInstanceCascadeDeletionService
    {
        /// <summary>
        /// GetHierarchCriteriaForCascadeDeletion : PURPOSE
        /// This mothod get the cascaded metadata instances with the given metadataType 
        ///  and groups them together with the metadataInstances which have the same Metadatatype
        /// </summary>
        /// <param name="metadataType"></param>
        /// <returns></returns>
        MetadataInstanceHierarchyCriteria GetHierarchyCriteriaForCascadeDeletion(MetadataType metadataType);


    }
}
