using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Security.UserSecurity;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess
{
    /// <summary>
    /// Kinds of action a right check can be asked about; a caller passes exactly one per check.
    /// </summary>
    public enum MetadataInstanceRightAccessToCheckEnum
    {
        READ,
        WRITE,
        DELETE,
        RESTORE
    }
    
    /// <summary>
    /// Outcome of a right check. Only AccessOk grants access; every other value says why access was
    /// refused or could not be decided, so a caller testing for success should compare against
    /// AccessOk.
    /// </summary>
    public enum MetadataInstanceRightAccessResultEnum
    {
        AccessDeniedFromDomain,
        AccessDeniedFromMetadataType,
        AccessDeniedFromWorkflowState,
        AccessDeniedForAction,
        ErrorOccurred,
        MetadataNotFound,
        AccessOk
    }
 
    /// <summary>
    /// This service aims at checking whether user has right on a specific metadataInstance.
    /// </summary>
    public interface IMetadataInstanceRightAccessService
    {
        /// <summary>
        /// Method to check metadataInstance access rights.
        /// It checks actions rights for the user on domain and metadataType/state of the metadataInstance
        /// workflow.
        /// </summary>
        /// <param name="user">
        /// UserInfos to check right for
        /// </param>
        /// <param name="metadataId">
        /// Metadata identifier to check if there is impact on the metadatatype/state.
        /// </param>
        /// <param name="allDomainRoleMetadataRights">
        /// All user rights (without domain restriction)
        /// </param>
        /// <param name="allowedStates">
        /// State restriction if needed (can be a specific resultstate for instance).
        /// If it is not null, the current metadataInstance must be in one of the restricted state
        /// to be accessible with the requiredAction.
        /// </param>
        /// <param name="action">
        /// The action to check right for
        /// </param>
        /// <returns>
        /// The access result given the action, the states, the domain.
        /// </returns>
        MetadataInstanceRightAccessResult CheckRightAccessForUser(IUserExtendedInfos user,
            long metadataId,
            List<DomainRoleMetadataRights> allDomainRoleMetadataRights,
            List<long> allowedStates,
            MetadataInstanceRightAccessToCheckEnum action
        );

        /// <summary>
        /// Same check as the overload taking an id, for callers that already hold the loaded
        /// instance.
        /// </summary>
        MetadataInstanceRightAccessResult CheckRightAccessForUser(IUserExtendedInfos user,
            MetadataInstance metadataInstance,
            List<DomainRoleMetadataRights> allDomainRoleMetadataRights,
            List<long> allowedStates,
            MetadataInstanceRightAccessToCheckEnum action
        );

        /// <summary>
        /// Method to check metadataInstance access rights.
        /// It checks actions rights for the user on domain and metadataType/state of the metadataInstance
        /// workflow.
        /// </summary>
        /// <param name="userInfos">
        /// UserInfos to check right for
        /// </param>
        /// <param name="metadata">
        /// The metadataInstance to check rights for
        /// </param> 
        /// <param name="userRights">
        /// All user rights (without domain restriction)
        /// </param>
        /// <param name="stateIds">
        /// State restriction if needed (can be a specific resultstate for instance).
        /// If it is not null, the current metadataInstance must be in one of the restricted state
        /// to be accessible with the requiredAction.
        /// </param>
        /// <param name="action">
        /// The action to check right for
        /// </param>
        /// <returns>
        /// True if right is granted given the action, the states, the domain.
        /// </returns>
        bool UserHasRightAccess(IUserExtendedInfos userInfos, 
            MetadataInstance metadata,
            List<DomainRoleMetadataRights> userRights,
            List<long> stateIds,
            MetadataInstanceRightAccessToCheckEnum action = MetadataInstanceRightAccessToCheckEnum.READ);
    }
}
