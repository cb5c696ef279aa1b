/*
 * Decides which associations of a metadata instance the current user may see. The public method
 * narrows the navigation rights to read rights for the given roles and works out the domains
 * allowed in the association area. It loads the instance on the other side of each association in
 * one database call and maps each metadata type and domain to a visibility flag. An association is
 * kept only if its other instance is in an allowed workflow state and flagged visible; a failure
 * while checking one association hides just that association.
 */
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Workflows;
using CalreVik.BLL.Services.Workflows.WorkflowsEngine;
using CalreVik.Framework.Extensions;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.Associations.Security
{
    public class AssociationVisibilityService : IAssociationVisibilityService
    {
        // =======================================================================
        // =======================================================================
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        // =======================================================================
        // =======================================================================
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly IWorkflowEngine _workflowEngine;
        private readonly IMetadataInstanceService _metadataInstanceService;
        // =======================================================================
        // =======================================================================
        public AssociationVisibilityService(
            IDomainInDomainGroupService domainInDomainGroupService, 
            IWorkflowEngine workflowEngine, 
            IMetadataInstanceService metadataInstanceService)
        {
            _domainInDomainGroupService = domainInDomainGroupService;
            _workflowEngine = workflowEngine;
            _metadataInstanceService = metadataInstanceService;
        }
        // =======================================================================
        // =======================================================================
        public List<AssociatedMetadata> SelectVisibleAssociationsForUser(
            MetadataInstance metadata,
            List<long> roleIds,
            List<long> activeDomains,
            INavigationRightsCache navigationRights,
            IUserExtendedInfos user,
            List<AssociationInstance> associationList,
            bool applyFilterActiveDomains = true)
        {
            // Keeps only rights that allow reading for one of the given roles; every later check
            // uses this reduced list, so any match there means the user can read.
            var drmrs = navigationRights.AllUserDomainRoleMetadataRights.Where(drmr => drmr.AllowRead && roleIds.Contains(drmr.RoleId.Value)).ToList();

            var allowedDomainsToDisplayInAssociationArea = RetrieveAllowedDomainsToDisplayInAssociationArea(metadata, activeDomains, drmrs, applyFilterActiveDomains);
            var allowedStates = _workflowEngine.GetAllowedState(user).ToList();
            // The associated side is the first element whose metadata id differs from the current
            // instance; associations without such an element are left out of the load.
            var associatedMetadatas = associationList
                .Select(ai => ai.InstanceElements.FirstOrDefault(e => e.MetadataId != metadata.Id))
                .Where(ae => ae != null);
            var associatedMetadataIds =associatedMetadatas
                .Select(ie => ie.MetadataId!.Value).Distinct().ToList();

            // Instances missing from this result make the dictionary lookup in
            // FilterAssociationWithUserRights throw, which that method catches, hiding the
            // association.
            var associatedMetadataInstances = _metadataInstanceService.GetByIdsFromDataBase(associatedMetadataIds, false);

            // Repeated type and domain pairs collapse through a string key, so each pair is
            // evaluated once and AddMetadataTypeRightsForDomain never adds the same pair twice.
            var associateMetadataTypeDomains = associatedMetadataInstances.Select(e => new MetadataTypeDomain(e)).DistinctBy(e => $"{e.MetadataTypeId} {e.DomainId}");
            var userRights = ComputeUserRightsForAssociatedMetadata(associateMetadataTypeDomains, drmrs, allowedDomainsToDisplayInAssociationArea);
            var dicAssociatedMetadataInstances = associatedMetadataInstances.ToDictionary(m => m.Id!.Value);
            return associationList
                .Select(ai => FilterAssociationWithUserRights(metadata, ai, userRights, allowedStates, dicAssociatedMetadataInstances))
                .Where(am => am != null).ToList()!;
        }

        // =======================================================================
        // =======================================================================
        private List<long> RetrieveAllowedDomainsToDisplayInAssociationArea(
            MetadataInstance metadata,
            List<long> activeDomains,
            List<DomainRoleMetadataRights> rightsMatrix,
            bool applyFilterActiveDomains)
        {
            // Candidates are all domains sharing a domain group with the metadata's own domain;
            // only those where the user also holds a read right remain.
            var associatedDomains = _domainInDomainGroupService.GetAllDomainsAcrossDomainGroups(metadata.GetDomainId().Value);
            var domainWithReadPermission = rightsMatrix.Select(drmr => drmr.DomainId.Value).Intersect(associatedDomains);
            // For example, with group domains 10, 11 and 12, read rights in 11, 12 and 13, and
            // active domain 12, the result is 12; with the active filter off it is 11 and 12.
            return (!applyFilterActiveDomains ? domainWithReadPermission : domainWithReadPermission.Intersect(activeDomains)).ToList();
        }
        // =======================================================================
        // =======================================================================
        private static Dictionary<long, Dictionary<long, bool>> ComputeUserRightsForAssociatedMetadata(IEnumerable<MetadataTypeDomain> rightsToCheck, List<DomainRoleMetadataRights> rightsMatrix, List<long> allowedDomains)
        {
            var results = new Dictionary<long, Dictionary<long, bool>>();   // MetadataTypeId -> DomainID -> bool

            foreach (var right in rightsToCheck)
            {
                // True when any readable right matches both the type and the domain; whether it is
                // stored depends on the allowed domains.
                var result = rightsMatrix.Any(r => r.MetadataTypeId == right.MetadataTypeId && r.DomainId == right.DomainId);
                // The inner map for a type is created on first sight so later pairs of the same
                // type add their domains to it.
                if (!results.ContainsKey((long)right.MetadataTypeId!))
                {
                    results.Add((long)right.MetadataTypeId, new Dictionary<long, bool>());
                    AddMetadataTypeRightsForDomain(allowedDomains, right, results, result);
                }
                else
                {
                    AddMetadataTypeRightsForDomain(allowedDomains, right, results, result);
                }
            }

            return results;
        }
        // =======================================================================
        // =======================================================================
        private static AssociatedMetadata? FilterAssociationWithUserRights(
            MetadataInstance metadata,
            AssociationInstance association,
            Dictionary<long, Dictionary<long, bool>> userRights,
            IEnumerable<long> allowedStates,
            Dictionary<long, MetadataInstance> dicAssociatedMetadataInstances)
        {
            MetadataInstance? associatedMetadata = null;
            try
            {
                // Mirrors the selection in SelectVisibleAssociationsForUser; with no element on
                // the other side the id is null and the association is hidden.
                var associationElement = association.InstanceElements.FirstOrDefault(e => e.MetadataId != metadata.Id);
                var instanceId = associationElement?.MetadataId.GetValueOrThrow("Impossible to retrieve th metadata Id of the associated metadata instance");
                if (!instanceId.HasValue)
                {
                    return null;
                }

                // Throws when the instance was not returned by the database load; the catch below
                // then hides the association.
                associatedMetadata = dicAssociatedMetadataInstances[instanceId.Value];

                // Instances without a state skip the workflow check.
                if (associatedMetadata != null && associatedMetadata.StateId.HasValue && !allowedStates.Contains(associatedMetadata.StateId.Value))
                {
                    return null;
                }

                var domainId = associatedMetadata!.GetDomainId()!.Value;
                // A type absent from the map throws and is caught; a domain absent from the inner
                // map, or a false flag, hides the association.
                if (userRights[(associatedMetadata?.MetadataTypeId)!.Value].ContainsKey(domainId) && userRights[(associatedMetadata?.MetadataTypeId)!.Value][domainId])
                {
                    return new AssociatedMetadata { Association = association, MetadataInstance = associatedMetadata };
                }


                return null;
            }
            catch (Exception exception)
            {
                // Logs and hides only this association, so the rest of the list is still returned.
                Logger.Warn(exception, $"We try to recover the association with ID  {association.Id} for which the metadata with ID  {associatedMetadata?.Id} has been deleted  ");
                return null;
            }
        }

        // =======================================================================
        // =======================================================================
        private static void AddMetadataTypeRightsForDomain(IEnumerable<long> allowedDomains, MetadataTypeDomain right,
            Dictionary<long, Dictionary<long, bool>> userRights, bool result)
        {
            // A pair lacking a domain or type records nothing.
            if (!right.DomainId.HasValue || !right.MetadataTypeId.HasValue)
            {
                return;
            }

            // For example, with allowed domain 12, type 5 in domain 11 is stored as false even if
            // the user reads it there; in domain 12 the computed result is stored.
            if (allowedDomains.Contains(right.DomainId.Value))
            {
                if (!userRights[right.MetadataTypeId.Value].ContainsKey(right.DomainId.Value))
                {
                    userRights[right.MetadataTypeId.Value].Add(right.DomainId.Value, result);
                }
            }
            else
            {
                userRights[right.MetadataTypeId.Value].Add(right.DomainId.Value, false); // False because, no rights
            }
        }
    }
}
