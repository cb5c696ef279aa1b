/*
 * Wraps the plain metadata structure with per-category read and edit rights taken from the
 * aggregated rights of a set of roles. The main method builds the structure, keeps only the rights
 * for the requested type, and assigns a rights object to each category. Internal categories get
 * broad rights derived from every right of the type. The grid and current-user helpers build fixed
 * parameter sets and reuse that method. The current-user checks use the active role ids of the
 * current domain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Criteria.Meta;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Security.Associations;
using CalreVik.BLL.Services.Security;
using CalreVik.Framework.Timers;
using NLog;

namespace CalreVik.BLL.Services.Meta.Structure
{
    public class MetadataStructureWithRightsService : IMetadataStructureWithRightsService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMetadataStructureService _metadataStructureService;
        private readonly IUserSecurityService _securityService;
        private readonly INavigationContextManager _navigationContextManager;

        public MetadataStructureWithRightsService(IMetadataStructureService metadataStructureService, IUserSecurityService securityService, INavigationContextManager navigationContextManager)
        {
            _metadataStructureService = metadataStructureService;
            _securityService = securityService;
            _navigationContextManager = navigationContextManager;
        }

        /// <summary>
        /// Rights are attached only when applyRightsRestrictions is true; otherwise categories keep
        /// whatever MetadataRights the structure service gave them. Timing checkpoints are logged
        /// along the way.
        /// </summary>
        public MetadataStructure GetMetadataStructureForRights(MetadataStructureParameters parameters, IEnumerable<long> rolesIds, bool applyRightsRestrictions = true)
        {
            if (parameters == null)
                throw new ArgumentNullException(nameof(parameters));
            if (rolesIds == null)
                throw new ArgumentNullException(nameof(rolesIds));
                        
            var measurement = new PerformanceMeasurement(true);
            var structure = _metadataStructureService.GetMetadataStructure(parameters);
            measurement.PrintElapsed("Structure resolved, rights restrictions are " + (applyRightsRestrictions ? "enabled" : "not enabled"));

            if (applyRightsRestrictions)
            {
                measurement.PrintElapsed("Resolving rights");
                // parameters.Type must be non-null with an Id. Rights for other metadata types are
                // discarded, so only rights for this type remain.
                var rights = _securityService.GetAggregateMetadataRightsForRoles(rolesIds).Where(m => m.MetadataTypeId == parameters.Type.Id).ToList();
                                
                measurement.PrintElapsed("Applying rights filtering");

                foreach (var category in structure.FieldCategories)
                {
                    // If several rights match the category, only the first one in the list is
                    // used.
                    var rightsForCategory = rights.FirstOrDefault(r => r.FieldCategoryId == category.FieldCategory.Id);

                    // A category with no matching right receives a new MetadataRight built from
                    // the type and category ids, so MetadataRights is never null after this step.
                    category.MetadataRights = rightsForCategory ?? new MetadataRight(parameters.Type.Id.Value, category.FieldCategory.Id.Value);
                    
                    //Apply specific right for internal category
                    if (category.FieldCategory.IsInternalCategory)
                    {                                                
                        // This overrides the category's own right: for example, read is allowed on
                        // an internal category if any category of the type allows read, even when
                        // the internal category's own right does not. The assigned object is
                        // changed in place.
                        category.MetadataRights.AllowRead = rights.Any(drmr => drmr.AllowRead);
                        category.MetadataRights.AllowEdition = rights.Any(drmr => drmr.AllowEdition);
                    }                    
                }                
            }            
            measurement.Stop("End of processing");
            return structure;
        }

        public MetadataStructure GetGridStructureForType(MetadataType metadataType, IEnumerable<long> rolesIds)
        {
            // The grid loads field details but only fields visible in lists, on visible
            // categories, with rights restrictions applied.
            var parameters = new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyVisibleInList, CategoryVisibilityFilter.ShowOnlyVisible);
            return GetMetadataStructureForRights(parameters, rolesIds);
        }                

        /// <summary>
        /// Read access to a type is true as soon as one visible category allows read; with no
        /// visible categories the result is false.
        /// </summary>
        public bool CurrentUserHasMetadataTypeReadRight(MetadataType metadataType)                            
            => GetMetadataFieldCategoryStructureForCurrentUser(metadataType).Any(c => c.MetadataRights.AllowRead);

        /// <summary>
        /// Only visible categories holding at least one mandatory field are checked, and every one
        /// of them must allow edition. If no category has a mandatory field, All over an empty
        /// sequence makes the result true.
        /// </summary>
        public bool CurrentUserHasMetadataTypeRightEdition(MetadataType metadataType)
            => GetMetadataFieldCategoryStructureForCurrentUser(metadataType).Where(x => x.Fields.Any(f => f.IsMandatory)).All(c => c.MetadataRights.AllowEdition);

        private IEnumerable<MetadataFieldCategoryStructure> GetMetadataFieldCategoryStructureForCurrentUser(MetadataType metadataType)
        {
            var parameters = new MetadataStructureParameters(metadataType, true, FieldVisibilityFilter.ShowOnlyVisible, CategoryVisibilityFilter.ShowOnlyVisible);
            // The roles come from the navigation context's active roles for the current domain,
            // and the default rights restrictions apply.
            var metadataStructure = GetMetadataStructureForRights(parameters, _navigationContextManager.ActiveRoleIdsForCurrentDomain);
            return metadataStructure.FieldCategories.Where(x => x.FieldCategory.IsVisible);

        }
    }
}
