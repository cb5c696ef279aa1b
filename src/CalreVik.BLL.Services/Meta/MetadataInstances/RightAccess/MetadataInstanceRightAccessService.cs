using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.Meta.MetadataInstances.RightAccess
{
    /// <summary>
    /// Service d'accès aux droits des meta-données instances
    /// </summary>
    public class MetadataInstanceRightAccessService : IMetadataInstanceRightAccessService
    {
        /// <summary>
        /// Service de gestion des meta-données instances
        /// </summary>
        private readonly IMetadataInstanceService _metadataInstanceService;

        /// <summary>
        /// Service de gestion de la sécurité des utilisateurs
        /// </summary>
        private readonly IUserSecurityService _userSecurityService;

        /// <summary>
        /// Service de gestion des fonctionnalités de l'application
        /// </summary>
        private readonly IApplicationFeatureService _applicationFeatureService;

        /// <summary>
        /// Logger
        /// </summary>
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        #region Constructeur
        /// <summary>
        /// Constructeur
        /// </summary>
        public MetadataInstanceRightAccessService(
            IMetadataInstanceService metadataInstanceService,
            IUserSecurityService userSecurityService,
            IApplicationFeatureService applicationFeatureService)
        {
            _metadataInstanceService = metadataInstanceService;
            _userSecurityService = userSecurityService;
            _applicationFeatureService = applicationFeatureService;
        }
        #endregion

        /// <summary>
        /// Controle de l'accès pour un utilisateur par rapport à un type de méta-donnée
        /// </summary>
        public MetadataInstanceRightAccessResult CheckRightAccessForUser(IUserExtendedInfos user, long metadataId, List<DomainRoleMetadataRights> allDomainRoleMetadataRights, List<long> allowedStates, MetadataInstanceRightAccessToCheckEnum action)
        {
            MetadataInstance metadataInstance = _metadataInstanceService.GetByIdFromDataBase(metadataId);
            return CheckRightAccessForUser(user, metadataInstance, allDomainRoleMetadataRights, allowedStates, action);
        }

        /// <summary>
        /// Controle de l'accès pour un utilisateur par rapport à un type de méta-donnée
        /// </summary>
        public MetadataInstanceRightAccessResult CheckRightAccessForUser(IUserExtendedInfos user, MetadataInstance metadataInstance, List<DomainRoleMetadataRights> allDomainRoleMetadataRights, List<long> allowedStates, MetadataInstanceRightAccessToCheckEnum action)
        {
            // The result starts as AccessOk, and each check only overwrites it on denial. A path
            // that sets nothing therefore grants access.
            MetadataInstanceRightAccessResult checkResult = new MetadataInstanceRightAccessResult() { Result = MetadataInstanceRightAccessResultEnum.AccessOk };

            // A missing item is reported as MetadataNotFound rather than as ErrorOccurred, so
            // callers can tell "absent" apart from "failed".
            if (metadataInstance == null)
            {
                // La vérification s'est bien passée mais il y a déjà un code d'erreur "MetadataNotFound"
                checkResult.Result = MetadataInstanceRightAccessResultEnum.MetadataNotFound;
            }
            else
            {
                // Any exception raised inside the checks becomes ErrorOccurred rather than
                // propagating. Only the message is logged, not the stack trace.
                try
                {
                    // On vérifie tout d'abord que le type de meta-données appartient bien à l'un des domaines de l'utilisateur
                    long? metadataInstanceDomainId = metadataInstance.GetDomainId();

                    // The domain test runs against the whole rights list, before any filtering by
                    // type. If the instance has no domain (null), it matches only rights whose
                    // DomainId is also null.
                    if (!allDomainRoleMetadataRights.Any(drmr => drmr.DomainId == metadataInstanceDomainId))
                    {
                        checkResult.Result = MetadataInstanceRightAccessResultEnum.AccessDeniedFromDomain;
                    }
                    else
                    {
                        // On vérifie que l'utilisateur a bien accès au type de meta-données pour le rôle associé au domaine
                        if (!allDomainRoleMetadataRights.Any(drmr => drmr.MetadataTypeId == metadataInstance.MetadataTypeId))
                        {
                            // This type test is not tied to the domain. A right for this type held
                            // in any other domain of the user is enough to get past it; the
                            // pairing of domain and type is enforced later, in
                            // UserHasMetadataInstanceAccessForAction.
                            checkResult.Result = MetadataInstanceRightAccessResultEnum.AccessDeniedFromMetadataType;
                        }
                        else if (metadataInstance.IsDeleted)
                        {
                            // Deleted items follow separate rules: only READ and RESTORE are
                            // handled, and allowedStates is not consulted.
                            CheckAccessForDeletedMetadata(user, metadataInstance, metadataInstanceDomainId, allDomainRoleMetadataRights, action, ref checkResult);
                        }
                        else if (action == MetadataInstanceRightAccessToCheckEnum.RESTORE)
                        {
                            // RESTORE only makes sense for an item that is in the recycle bin, so
                            // asking for it on a live item is treated as an error rather than a
                            // denial.
                            Logger.Error($"Unable to handle the action {Enum.GetName(typeof(MetadataInstanceRightAccessToCheckEnum), action)} for a metadata instance non deleted");
                            checkResult.Result = MetadataInstanceRightAccessResultEnum.ErrorOccurred;
                        }
                        else
                        {
                            CheckAccessForMetadata(metadataInstance, metadataInstanceDomainId, allDomainRoleMetadataRights, allowedStates, action, ref checkResult);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // user.Id is read here, so a null user would throw inside the catch block
                    // itself and escape this method.
                    Logger.Error($"Error occurred while checking the access of metadata (id:{metadataInstance.Id}) for the user (id:{user.Id}) for the action {Enum.GetName(typeof(MetadataInstanceRightAccessToCheckEnum), action)} - Message : {ex.Message}");
                    checkResult.Result = MetadataInstanceRightAccessResultEnum.ErrorOccurred;
                }
            }

            return checkResult;
        }

        /// <summary>
        /// Permet de savoir si il y a accès à la métadonnée
        /// </summary>
        public bool UserHasRightAccess(IUserExtendedInfos userInfos, MetadataInstance metadata, List<DomainRoleMetadataRights> userRights, List<long> stateIds, MetadataInstanceRightAccessToCheckEnum action = MetadataInstanceRightAccessToCheckEnum.READ)
        {
            // Any result other than AccessOk, including MetadataNotFound and ErrorOccurred, gives
            // false.
            return CheckRightAccessForUser(userInfos, metadata, userRights, stateIds, action).Result == MetadataInstanceRightAccessResultEnum.AccessOk;
        }

        /// <summary>
        /// Contrôle d'accès pour les méta-données supprimées
        /// </summary>
        /// <param name="user">Utilisateur</param>
        /// <param name="metadataInstance">Méta-donnée à vérifier</param>
        /// <param name="domainId">Domaine</param>
        /// <param name="allDomainRoleMetadataRights">Liste des domaines/rôles avec leurs droits associés</param>
        /// <param name="action">Action à vérifier</param>
        /// <param name="checkResult">Résultat</param>
        private void CheckAccessForDeletedMetadata(IUserExtendedInfos user, MetadataInstance metadataInstance, long? domainId, List<DomainRoleMetadataRights> allDomainRoleMetadataRights, MetadataInstanceRightAccessToCheckEnum action, ref MetadataInstanceRightAccessResult checkResult)
        {
            // RoleId.Value throws if a right in this domain has no role. That exception is caught
            // by the caller and turned into ErrorOccurred.
            List<long> roleIds = allDomainRoleMetadataRights.Where(drmr => drmr.DomainId == domainId).Select(drmr => drmr.RoleId.Value).Distinct().ToList();
            IEnumerable<DomainRoleApplicationFeature> allDomainRoleApplicationFeatures = _userSecurityService.GetAllDomainRoleApplicationFeatures(roleIds, user);

            List<DomainRoleMetadataRights> allMetadataTypeRights = allDomainRoleMetadataRights.Where(drmr => drmr.MetadataTypeId == metadataInstance.MetadataTypeId).ToList();

            // Action "Lecture" dans un contexte de "Corbeille"
            if (action == MetadataInstanceRightAccessToCheckEnum.READ)
            {
                // GetByName's result is dereferenced just below, so a missing feature record makes
                // the caller return ErrorOccurred.
                ApplicationFeature recycleBinAppFeature = _applicationFeatureService.GetByName("Management_RecycleBin");

                // Reading from the bin needs two things: the recycle-bin feature on one of the
                // domain's roles, and an ordinary READ right for this type in this domain.
                if (!allDomainRoleApplicationFeatures.Any(draf => draf.ApplicationFeatureId == recycleBinAppFeature.Id) || !UserHasMetadataInstanceAccessForAction(domainId, allMetadataTypeRights, action))
                {
                    checkResult.Result = MetadataInstanceRightAccessResultEnum.AccessDeniedForAction;
                    return;
                }
            }
            // Restauration d'une méta-donnée
            else if (action == MetadataInstanceRightAccessToCheckEnum.RESTORE)
            {
                ApplicationFeature restoreAppFeature = _applicationFeatureService.GetByName("FunctionalityAccess_RestoreMetadata");

                // Restoring needs the restore feature plus a WRITE right on the type in the
                // domain. RESTORE itself has no matching flag in the rights.
                if (!allDomainRoleApplicationFeatures.Any(draf => draf.ApplicationFeatureId == restoreAppFeature.Id) || !UserHasMetadataInstanceAccessForAction(domainId, allMetadataTypeRights, MetadataInstanceRightAccessToCheckEnum.WRITE))
                {
                    checkResult.Result = MetadataInstanceRightAccessResultEnum.AccessDeniedForAction;
                    return;
                }
            }
            else
            {
                // DELETE and WRITE on an item that is already deleted end up here.
                Logger.Error($"Unable to handle the action {Enum.GetName(typeof(MetadataInstanceRightAccessToCheckEnum), action)} for a deleted metadata instance");
                checkResult.Result = MetadataInstanceRightAccessResultEnum.ErrorOccurred;
            }
        }

        /// <summary>
        /// Contrôle d'accès pour les méta-données non supprimées
        /// </summary>
        /// <param name="metadataInstance">Méta-donnée à vérifier</param>
        /// <param name="domainId">Domaine</param>
        /// <param name="allDomainRoleMetadataRights">Liste des domaines/rôles avec leurs droits associés</param>
        /// <param name="allowedStates">Liste des états ou l'utilisateur a accès</param>
        /// <param name="action">Action à vérifier</param>
        /// <param name="checkResult">Résultat</param>
        private void CheckAccessForMetadata(MetadataInstance metadataInstance, long? domainId, List<DomainRoleMetadataRights> allDomainRoleMetadataRights, List<long> allowedStates, MetadataInstanceRightAccessToCheckEnum action, ref MetadataInstanceRightAccessResult checkResult)
        {
            // Only rights for this item's type are kept; the domain match is applied in
            // UserHasMetadataInstanceAccessForAction.
            List<DomainRoleMetadataRights> allMetadataTypeRights = allDomainRoleMetadataRights.Where(drmr => drmr.MetadataTypeId == metadataInstance.MetadataTypeId).ToList();

            // On vérifie que l'utilisateur a accès aux droits pour le domaine
            if (!UserHasMetadataInstanceAccessForAction(domainId, allMetadataTypeRights, action))
            {
                checkResult.Result = MetadataInstanceRightAccessResultEnum.AccessDeniedForAction;
                return;
            }

            // On vérifie les droits suivant la workflow state
            if (metadataInstance.StateId != null)
            {
                if (!allowedStates.Contains(metadataInstance.StateId.Value))
                {
                    checkResult.Result = MetadataInstanceRightAccessResultEnum.AccessDeniedFromWorkflowState;
                    return;
                }
            }
        }

        /// <summary>
        /// Contrôle d'accès suivant les droits utilisateurs et le domaine de la méta-donnée
        /// </summary>
        /// <param name="domainId">Domaine</param>
        /// <param name="allMetadataTypeRights">Liste des droits</param>
        /// <param name="action">Action à vérifier</param>
        /// <returns>Retourne True si l'utilisateur à les droits pour ce domaine et cette action</returns>
        private bool UserHasMetadataInstanceAccessForAction(long? domainId, List<DomainRoleMetadataRights> allMetadataTypeRights, MetadataInstanceRightAccessToCheckEnum action)
        {
            // A single rights row must match the domain and grant the action at the same time. For
            // example, READ in domain 1 together with WRITE in domain 2 does not grant WRITE in
            // domain 1.
            return allMetadataTypeRights.Any(drmr =>
                drmr.DomainId == domainId &&
                ((action == MetadataInstanceRightAccessToCheckEnum.READ && drmr.AllowRead) ||
                    (action == MetadataInstanceRightAccessToCheckEnum.WRITE && drmr.AllowEdition) ||
                    (action == MetadataInstanceRightAccessToCheckEnum.DELETE && drmr.AllowDelete)));
        }
    }
}
