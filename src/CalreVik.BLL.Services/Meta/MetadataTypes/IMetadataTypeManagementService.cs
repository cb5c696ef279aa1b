/*
 * Declares the contract for creating, showing, deleting, ordering and listing metadata types, plus
 * a check of creation rights. Outcomes come back as MetadataTypeManagementResult, and the result
 * enum values carry LocalizedDescription keys under the Enum.MetadataTypeManagementResult
 * resource. Save takes the element model, its category and the acting user, followed by a long
 * tail of optional display settings, so callers pass only what differs from the defaults.
 */
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.Attributes;
using CalreVik.BLL.Services.NavigationContext;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.MetadataTypes
{
    using Menu = CalreVik.BLL.Core.Entities.Features.Menu;

    /// <summary>
    /// Values have no explicit numbers, so they count from zero in declaration order; inserting or
    /// reordering members shifts them.
    /// </summary>
    public enum MetadataTypeManagementResultEnum
    {
        [LocalizedDescription("Enum.MetadataTypeManagementResult", "addSuccess")]
        AddSuccess,
        [LocalizedDescription("Enum.MetadataTypeManagementResult", "alreadyExist")]
        AlreadyExist,
        [LocalizedDescription("Enum.MetadataTypeManagementResult", "addError")]
        AddError,
        [LocalizedDescription("Enum.MetadataTypeManagementResult", "updateSuccess")]
        UpdateSuccess,
        [LocalizedDescription("Enum.MetadataTypeManagementResult", "updateError")]
        UpdateError,
        /// <summary>
        /// DeleteSuccess is described by the hideSuccess key, not by a deleteSuccess key.
        /// </summary>
        [LocalizedDescription("Enum.MetadataTypeManagementResult", "hideSuccess")]
        DeleteSuccess,
        [LocalizedDescription("Enum.MetadataTypeManagementResult", "deleteError")]
        DeleteError
    }

    /// <summary>
    /// A service to manage metadata types
    /// </summary>
    public interface IMetadataTypeManagementService
    {
        /// <summary>
        /// Every parameter after userId is optional: the flags default to false, and the link type
        /// id, colour, picture key and abbreviation default to null.
        /// </summary>
        MetadataTypeManagementResult Save(IParameterElementModel metadataType, long metadataCategoryId, long userId, long? portalMenuAssociationLinkTypeId = null, string color = null, bool showInPortal = false, bool allowComments = false, bool isVisible = false, bool activateDataQuality = false, string pictureKey = null, bool showCreationUserInList = false, bool showCreationTimeInList = false, bool showUpdateUserInList = false, bool showUpdateTimeInList = false, bool isReferenceData = false, bool enableRanking = false, bool detectedByBrowserExtension = false, bool usedForMarketplace = false, string abreviation = null, bool usedForAiSearch = false);

        MetadataTypeManagementResult ShowMetadataType(long id);

        MetadataTypeManagementResult MetadataTypeDelete(long id);

        /// <summary>
        /// List form of MetadataTypeDelete, returning a sequence of results instead of a single
        /// one.
        /// </summary>
        IEnumerable<MetadataTypeManagementResult> MetadataTypesDelete(List<long> listId);

        /// <summary>
        /// Menu here is the alias for CalreVik.BLL.Core.Entities.Features.Menu declared at the top
        /// of the namespace.
        /// </summary>
        MetadataTypeManagementResult UpdateMetadataTypeOrder(MetadataType metadataType, Menu menu, int order);

        IEnumerable<MetadataType> GetAllForLicensing();

        IEnumerable<MetadataType> GetAllVisibleForLicensing();

        IEnumerable<MetadataType> GetAllOrderedForLicensing(bool visibleOnly = false);

        IEnumerable<MetadataType> GetAllVisibleOnPortal();

        bool CheckCreationRightsForMetadataType(MetadataType metadataType, INavigationRightsCache navigationRights, List<long> selectedRoles, List<long> selectedDomains);
    }
}
