/*
 * Manages domain groups. It lists the domains in a group and the groups that contain a domain,
 * both through the association service. It deletes a group after first removing its domain
 * associations, and it creates or updates a group together with its translated label. Each write
 * returns a result carrying an outcome enum, name and id. Exceptions are logged and turned into an
 * error value instead of being rethrown. List deletion calls the single delete once per id, so one
 * failing id does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using NLog;

namespace CalreVik.BLL.Services.Security.DomainGroupManagement
{
    /// <summary>
    ///   Implementation of <see cref="IDomainGroupManagementService" />
    /// </summary>
    public class DomainGroupManagementService : IDomainGroupManagementService
    {
        /// <summary>
        /// A static logger shared by all instances of the class.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IDomainGroupService _domainGroupService;
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;
        private readonly ITranslationUpdateService _translationUpdateService;
        private readonly IDomainService _domainService;

        public DomainGroupManagementService(ITranslationUpdateService translationUpdateService,
            IDomainGroupService domainGroupService,
            IDomainInDomainGroupService domainInDomainGroupService,
            IDomainService domainService)
        {
            _translationUpdateService = translationUpdateService;
            _domainGroupService = domainGroupService;
            _domainInDomainGroupService = domainInDomainGroupService;
            _domainService = domainService;
        }

        /// <see cref="IDomainGroupManagementService.GetAllSubDomains"/>
        public IList<Domain> GetAllSubDomains(long domainGroupId)
        {          
            // Loads every association and filters by group id in memory. It yields one Domain per
            // matching association, or an empty list when the group has none.
            return _domainInDomainGroupService.GetAll().Where(s => s.DomainGroupId == domainGroupId).Select((didg) => didg.Domain).ToList();            
        }

        /// <see cref="IDomainGroupManagementService.GetDomainsGroupsContainingDomain"/>
        public IList<DomainGroup> GetDomainsGroupsContainingDomain(long domainId)
        {
            // Maps each association returned for the domain to its group, one entry per
            // association.
            return _domainInDomainGroupService.GetDomainAssociationsForDomainId(domainId)
                .Select((didg) => didg.DomainGroup).ToList();
        }

        /// <see cref="IDomainGroupManagementService.DomainGroupDelete" />
        public DomainGroupManagementResult DomainGroupDelete(long domainGroupId)
        {
            // The same result object is returned from both paths. If GetById throws, the name and
            // id keep their default values.
            var result = new DomainGroupManagementResult();
            try
            {
                var domainGroup = _domainGroupService.GetById(domainGroupId);
                result.DomainGroupName = domainGroup.GetLabel();
                result.DomainGroupId = domainGroup.Id;
                // Associations are removed before the group itself, so no association row is left
                // pointing at a deleted group.
                DeleteAssociationsWithDomains(domainGroupId);
                _domainGroupService.DeletePhysical(domainGroup);
                result.DomainGroupManagementResultEnum = DomainGroupManagementResultEnum.DeleteSuccess;
            }
            catch (Exception ex)
            {
                result.DomainGroupManagementResultEnum = DomainGroupManagementResultEnum.DeleteError;
                // Logged at Error level and swallowed, so the caller only sees DeleteError.
                Logger.Error(ex, $"Error while trying to delete the domainGroup with id {domainGroupId} and corresponding associations");
            }
            return result;
        }

        /// <see cref="IDomainGroupManagementService.DomainGroupsListDelete" />
        public IEnumerable<DomainGroupManagementResult> DomainGroupsListDelete(List<long> domainGroupsIds)
        {
            // Results come back in the same order as the input ids. A duplicate id is processed
            // twice, and the second attempt reports whatever the delete does for an id already
            // removed.
            var results = new List<DomainGroupManagementResult>();
            foreach (var domainGroupId in domainGroupsIds)
            {
                results.Add(DomainGroupDelete(domainGroupId));
            }
            return results;
        }

        /// <summary>
        ///   Deletes the associations with domains.
        /// </summary>
        /// <param name="domainGroupId"> The identifier. </param>
        private void DeleteAssociationsWithDomains(long domainGroupId)
        {
            // The query is materialised with ToList so the delete receives a fixed list.
            var domainInDomainGroups =
                _domainInDomainGroupService.GetAll().Where(a => a.DomainGroupId == domainGroupId).ToList();
            _domainInDomainGroupService.DeleteListPhysical(domainInDomainGroups);
        }

        /// <see cref="IDomainGroupManagementService.Save"/>
        public DomainGroupManagementResult Save(IParameterElementModel domainGroupActionViewModel)
        {

            var result = new DomainGroupManagementResult();

            // The trimmed values are written back onto the caller's model. The existence check,
            // the translation labels and the caller all see the trimmed name and description.
            domainGroupActionViewModel.InternalName = domainGroupActionViewModel.InternalName.SafeTrim();
            domainGroupActionViewModel.InternalDescription = domainGroupActionViewModel.InternalDescription.SafeTrim();
            try
            {
                DomainGroup domainGroup;
                // A model without an Id means a new group, which gets its internal fields set
                // here. Otherwise the stored group is loaded. That loaded group is not given the
                // new internal fields; the name and description reach it only through the
                // translation update below.
                if (!domainGroupActionViewModel.Id.HasValue)
                {
                    domainGroup = new DomainGroup();
                    domainGroup.SetInternalFields(domainGroupActionViewModel.InternalName,
                        domainGroupActionViewModel.InternalDescription);
                    result.DomainGroupManagementResultEnum = DomainGroupManagementResultEnum.AddSuccess;
                }
                else
                {
                    domainGroup = _domainGroupService.GetById(domainGroupActionViewModel.Id.GetValueOrThrow());
                    result.DomainGroupManagementResultEnum = DomainGroupManagementResultEnum.UpdateSuccess;
                }

                // This check runs after the Add or Update outcome has been chosen. A clash
                // replaces that outcome with AlreadyExist, and nothing is saved. The model's Id is
                // passed together with the name.
                if (_domainGroupService.Exists(domainGroupActionViewModel.InternalName, domainGroupActionViewModel.Id))
                {
                    result.DomainGroupName = domainGroupActionViewModel.InternalName;
                    result.DomainGroupManagementResultEnum = DomainGroupManagementResultEnum.AlreadyExist;
                }
                else
                {

                    _domainGroupService.Save(domainGroup);

                    // The id is read after Save, so a new group reports the id it holds once
                    // saved.
                    result.DomainGroupId = domainGroup.Id;
                    var domainGroupTranslationLabelHolder = new TranslationLabelValueHolder
                    {
                        Description = domainGroupActionViewModel.InternalDescription,
                        MainLabel = domainGroupActionViewModel.InternalName
                    };
                    // The trimmed name and description from the model become the main label and
                    // description for the translation update.
                    _translationUpdateService.UpdateEntityTranslation(domainGroup,
                        domainGroupTranslationLabelHolder, null, null, true);
                    // The label is read from the entity after the translation update, not copied
                    // from the model.
                    result.DomainGroupName = domainGroup.GetLabel();
                }

            }
            catch (Exception ex)
            {
                result.DomainGroupManagementResultEnum = DomainGroupManagementResultEnum.Error;
                // Any exception, including one from GetById, gives Error and is logged as a
                // warning. For a new group the Id in the message is empty, because it interpolates
                // a null nullable.
                Logger.Warn(ex, $"Error while trying to create or update the domainGroup with id : {domainGroupActionViewModel.Id}");
            }


            return result;
        }
    }
}
