using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Search;

namespace CalreVik.BLL.Services.Meta.Structure
{
    /// <summary>
    /// Builds the structure of a type without any rights filtering;
    /// IMetadataStructureWithRightsService is the variant that applies rights.
    /// </summary>
    public interface IMetadataStructureService
    {
        /// <summary>
        /// All inputs come through the parameters object, so a new option means a new property
        /// there rather than a new signature.
        /// </summary>
        MetadataStructure GetMetadataStructure(MetadataStructureParameters parameters);
    }

    /// <summary>
    /// Structure computation that also applies the rights of the given roles. Passing false for
    /// applyRightsRestrictions returns the structure without removing unauthorized elements, so
    /// that flag should only be used where the caller does its own checks.
    /// </summary>
    public interface IMetadataStructureWithRightsService
    {
        /// <summary>
        /// Compute the structure of the specified metadataType
        /// Add rights checking:
        ///  - we check right from current metadata (remove unauthorizedDomains etc ...)
        /// Restrictions can be activated or deactivated with the second parameter
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="rolesIds"></param>
        /// <param name="applyRightsRestrictions"></param>
        /// <returns></returns>
        MetadataStructure GetMetadataStructureForRights(MetadataStructureParameters parameters, IEnumerable<long> rolesIds, bool applyRightsRestrictions = true);

        /// <summary>
        /// Compute the structure of the specified metadataType and remove useless elements for show in grid
        /// e.g. :Download button, Languages, Internalize, ... 
        /// /!\ The SearchStructure is build for client side use, and the serverside rights are not exactly the same
        /// as the SearchStructure rights checking
        /// for this reason, we need to keep the client side search structure for the watcher of the metadataType
        /// and change it to the serverSide for download the file with a useless button.
        /// </summary>
        /// <param name="metadataType">
        /// The metadataType
        /// </param>
        /// <param name="rolesIds">
        /// The user roleIds
        /// </param>
        /// <returns></returns>
        MetadataStructure GetGridStructureForType(MetadataType metadataType, IEnumerable<long> rolesIds);

        /// <summary>
        /// Test if current user has rights on scope Full on MetadataType
        /// </summary>
        /// <param name="metadataType"></param>
        /// <returns></returns>
        bool CurrentUserHasMetadataTypeRightEdition(MetadataType metadataType);
        /// <summary>
        /// Test if current user has rights on scope View or more on MetadataType
        /// </summary>
        /// <param name="metadataType"></param>
        /// <returns></returns>
        bool CurrentUserHasMetadataTypeReadRight(MetadataType metadataType);
    }
}
