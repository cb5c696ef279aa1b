/*
 * Manages the links between domains and domain groups in the Administration area, from either side
 * of the relation. AddDomains and AddDomainGroups render the picker windows. GetDomains and
 * GetDomainGroups fill their multiselects with candidates that are not yet linked. The two Save
 * actions build DomainInDomainGroup records and store them in one SaveList call. Two grid actions
 * return Kendo data source results, and two delete actions physically remove the selected links.
 * Every save or delete answers HTTP 200 with a one-item list of UserNotification, and after a
 * successful change it reloads the active user's navigation rights.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Domains.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.MVC.RightManagement;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Administration.Models.DomainGroups;
using CalreVik.Front.UI.Areas.Administration.Models.DomainInDomainGroups;
using CalreVik.Front.UI.Areas.Administration.Models.Domains;
using Microsoft.AspNetCore.Mvc;
using Kendo.Mvc.UI;
using Kendo.Mvc.Extensions;

namespace CalreVik.Front.UI.Areas.Administration.Controllers
{
    /// <summary>
    /// Access to every action is gated by the FeatureRequirement attribute with the
    /// Security_Domains key, declared once on the class.
    /// </summary>
    [Area("Administration")]
    [FeatureRequirement("Security_Domains")]
    public class DomainInDomainGroupsController : CalreVikControllerBase {


        /// <summary>
        /// The three injected services are the controller's only state, so each action reads its
        /// data fresh through them.
        /// </summary>
        private readonly IDomainGroupService _domainGroupService;

        private readonly IDomainService _domainService;
        private readonly IDomainInDomainGroupService _domainInDomainGroupService;

        public DomainInDomainGroupsController(IDomainGroupService domainGroupService, IDomainService domainService,
        IDomainInDomainGroupService domainInDomainGroupService)
        {
            _domainGroupService = domainGroupService;
            _domainService = domainService;
            _domainInDomainGroupService = domainInDomainGroupService;

        }

        /// <summary>
        /// Loads the group by id and hands it to the window model for the add-domains partial view;
        /// the id is passed on without any check here.
        /// </summary>
        public IActionResult AddDomains(long domainGroupId)
        {
            var model = new DomainGroupsWindowViewModel();
            var domainGroup = _domainGroupService.GetById(domainGroupId);
            model.LoadDomainGroupForWindow(domainGroup);
            return PartialView("_AddDomainsInDomainGroups", model);
        }

        /// <summary>
        /// Get domains to be associated with a domain group
        /// </summary>
        /// <param name="text">Text to search</param>
        /// <param name="currentDomainGroupId">Current domain group</param>
        /// <returns></returns>
        public IActionResult GetDomains(string text, long? currentDomainGroupId)
        {
            // Stays empty and is returned as an empty JSON array when currentDomainGroupId is
            // null, because neither branch below runs in that case.
            var modelList = new List<DomainsMultiSelectViewModel>();

            // IndexOf with OrdinalIgnoreCase gives a case-insensitive substring match; for
            // example, text "fin" matches the label "Finance" at index 0, which passes the >= 0
            // test.
            var compare = CultureInfo.InvariantCulture.CompareInfo;

            // This branch runs when there is search text; the else branch lists every candidate
            // when the text is blank or whitespace.
            if (text != null && !string.IsNullOrWhiteSpace(text) && currentDomainGroupId != null)
            {
                // All associations are loaded once and scanned by Any for each domain, so that
                // domains already linked to this group are left out; with a link (group 5, domain
                // 12), domain 12 is never offered for group 5.
                var domainInDomainGroups = _domainInDomainGroupService.GetAll();
                var modelDomains = _domainService.GetAll()
          .Where(d => compare.IndexOf(d.GetLabel(), text, CompareOptions.OrdinalIgnoreCase) >= 0 &&
                      !domainInDomainGroups.Any(x => x.DomainGroupId == currentDomainGroupId && x.DomainId == d.Id)
                )
          .Select(i =>
          {
              var result = new DomainsMultiSelectViewModel();
              result.LoadDomainsForMultiSelect(i);
              return result;
          });
                modelList.AddRange(modelDomains);
            }
            else if ((text == null || string.IsNullOrWhiteSpace(text)) && currentDomainGroupId != null)
            {
                var domainInDomainGroups = _domainInDomainGroupService.GetAll();
                var modelDomains = _domainService.GetAll()
          .Where(d => !domainInDomainGroups.Any(x => x.DomainGroupId == currentDomainGroupId && x.DomainId == d.Id)
                )
          .Select(i =>
          {
              var result = new DomainsMultiSelectViewModel();
              result.LoadDomainsForMultiSelect(i);
              return result;
          });
                modelList.AddRange(modelDomains);
            }

            return Json(modelList);
        }

        [HttpPost]
        public IActionResult SaveDomainInDomainGroups(long? currentDomainGroupId, List<long> selectedDomainsIds)
        {
            IActionResult result;

            // A group id and at least one selected domain are both needed; otherwise no entity is
            // built and an info notification asks the user to select a domain.
            if (selectedDomainsIds.Any() && currentDomainGroupId != null)

            {
                // get the domain group
                var domainGroup = _domainGroupService.GetById((long)currentDomainGroupId);

                //create a list to save
                var lista = new List<DomainInDomainGroup>();

                // Builds one association per selected id and does not remove duplicates, so an id
                // selected twice yields two entries in the list.
                for (int i = 0; i < selectedDomainsIds.Count; i++)
                {

                    //generate the relationship between domain group and the domain
                    var domainInDomainGroup = new DomainInDomainGroup(_domainGroupService, _domainService)
                    {
                        DomainGroupId = currentDomainGroupId,
                        DomainId = selectedDomainsIds[i],
                    };

                    lista.Add(domainInDomainGroup);
                }
                // The labels are read through the Domain property of the new entities, which carry
                // only ids and the two services; doing this inside the try means a failure here is
                // also reported as an error notification.
                try
                {
                    //to show messages
                    var domainLabels = lista.Select(y => y.Domain.GetLabel()).ToList();
                    _domainInDomainGroupService.SaveList(lista);
                    // Rights are reloaded only after SaveList returns; if it throws, the catch
                    // skips the reload.
                    ActiveUserRightsProvider.ReloadNavigationRights();
                    // The success text is the formatted label with the domain labels joined by ",
                    // ", for example "Sales, HR", and the notification carries the group label as
                    // its entity name.
                    result = Notification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "insertSuccessDIDGFromDG", string.Join(", ", domainLabels)), domainGroup.GetLabel());
                }
                catch (Exception ex)
                {
                    // The raw exception message is shown to the user, attached to the group label.
                    result = Notification("error", ex.Message, domainGroup.GetLabel());
                }
            }
            else
            {
                // The info notification has an empty entity name.
                result = Notification("info", UITranslationProvider.GetLabel("Generic.Notifications", "selectDomain"), string.Empty);
            }

            return result;
        }

        /// <summary>
        /// Method to get the domains associated with a domain group to populate the grid
        /// </summary>
        /// <param name="domainGroupId">Id of the domain group whose domains are requested</param>
        /// <param name="request">Data to request the entities by grouping, sorting, paging, etc</param>
        /// <returns>Json with the data that the grid is going to render</returns>
        [HttpPost]
        public IActionResult GetDomainsByDomainGroup(long domainGroupId, [DataSourceRequest] DataSourceRequest request)
        {
            var modelo = new List<DomainInDomainGroupsGridViewModel>();
            // Filters the full association list in memory down to the requested group.
            var domainInDomainsDis = _domainInDomainGroupService.GetAll().Where(dg => dg.DomainGroupId == domainGroupId);

            // The group is loaded once and the same instance is passed to every row's model.
            var domainGroup = _domainGroupService.GetById(domainGroupId);
            foreach (var item in domainInDomainsDis)
            {
                var itemListado = new DomainInDomainGroupsGridViewModel();
                itemListado.LoadDomainInDomainGroups(item.Domain, item, domainGroup);
                modelo.Add(itemListado);
            }
            // Rows are ordered by domain label first, and Kendo then applies the request's paging,
            // filtering and sorting to that sequence.
            return Json(modelo.OrderBy(dom => dom.DomainLabel).ToDataSourceResult(request));
        }

        /// <summary>
        /// Method to get the domain groups containing a domain to populate the grid
        /// </summary>
        /// <param name="domainId">Id of the domain whose domain groups are requested</param>
        /// <param name="request">Data to request the entities by grouping, sorting, paging, etc</param>
        /// <returns>Json with the data that the grid is going to render</returns>
        [HttpPost]
        public IActionResult GetDomainGroupsContainingDomain(long domainId, [DataSourceRequest] DataSourceRequest request)
        {
            var modelo = new List<DomainInDomainGroupsGridViewModel>();
            // Unlike the group-side grid, this one asks the service for the domain's associations
            // directly and applies no label order of its own.
            var domainInDomainGroups = _domainInDomainGroupService.GetDomainAssociationsForDomainId(domainId);
            var domain = _domainService.GetById(domainId);
            foreach (var item in domainInDomainGroups)
            {
                var itemListado = new DomainInDomainGroupsGridViewModel();
                // The domain is loaded once and shared by every row, while each row takes its
                // group from the association itself.
                itemListado.LoadDomainInDomainGroups(domain, item, item.DomainGroup);
                modelo.Add(itemListado);
            }
            return Json(modelo.ToDataSourceResult(request));
        }

        /// <summary>
        /// Method to remove the relationship
        /// </summary>
        /// <param name="selectedDomainInDomainGroupIds">List of Selected of Ids of the relationship domain in domain group</param>
        /// <returns> a Colection of Notifications</returns>
        [HttpPost]
        public IActionResult DomainInDomainGroupsDelete(List<long> selectedDomainInDomainGroupIds, long? domainGroupId, [DataSourceRequest] DataSourceRequest request)
        {
            var allNotifications = new List<UserNotification>();
            // An empty selection returns before any service call, with the deleteEmpty label used
            // as both the entity name and the message.
            if (!selectedDomainInDomainGroupIds.Any())
            {
                var notification = new UserNotification()
                {
                    NameEntity = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Message = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Type = "info"
                };
                allNotifications.Add(notification);
                return Ok(allNotifications);
            }

            var domainApplicationGroupInAgents = _domainInDomainGroupService.GetAll();
            // The set collapses duplicate ids and gives fast lookups; selected ids that match no
            // association are ignored, and associations without an Id are never chosen.
            var selectedDomainInDomainGroupIdsSet = new SortedSet<long>(selectedDomainInDomainGroupIds);
            var domainInDomainGroupToDelete = domainApplicationGroupInAgents
                .Where(x => x.Id.HasValue && selectedDomainInDomainGroupIdsSet.Contains(x.Id.Value)).ToList();


            try
            {
                // Labels are collected before the physical delete, while the entities can still
                // resolve their Domain.
                var domainLabels = domainInDomainGroupToDelete.Select(y => y.Domain.GetLabel())
                    .ToList();
                // DeleteListPhysical gets the whole filtered list at once, and the rights reload
                // below runs only if it does not throw.
                _domainInDomainGroupService.DeleteListPhysical(domainInDomainGroupToDelete);
                ActiveUserRightsProvider.ReloadNavigationRights();
                // The success notification puts the joined domain labels in the entity name and
                // the fixed deleteSuccess text in the message.
                return Notification("success", UITranslationProvider.GetLabel("Generic.Notifications", "deleteSuccessDIDGFromDG"),
                    string.Join(", ", domainLabels));
            }
            catch (Exception ex)
            {
                // The translated prefix and the exception message are joined with no separator
                // between them.
                return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "deleteErrorDIDGFromDG") + ex.Message, string.Empty);
            }

        }

        /// <summary>
        /// Method to get a notification type
        /// </summary>
        /// <param name="userNotificationTypes">The notification type of the notification: success, error or info</param>
        /// <param name="message">Description of the operation to be shown in the result view as a notification</param>
        /// <param name="entityName">Name of the entity impacted</param>
        /// <returns>The user notification</returns>
        private IActionResult Notification(string userNotificationTypes, string message, string entityName)
        {
            // Wraps a single notification in a list and returns it with Ok, so errors also reach
            // the client with HTTP 200 and the client must read the Type field to tell them apart.
            var allNotifications = new List<UserNotification>();
            var notification = new UserNotification()
            {
                NameEntity = entityName,
                Message = message,
                Type = userNotificationTypes
            };
            allNotifications.Add(notification);
            return Ok(allNotifications);
        }


        public IActionResult AddDomainGroups(long domainId)
        {
            // Mirrors AddDomains from the domain side: the domain is loaded by id into the window
            // model for its partial view.
            var model = new DomainsWindowViewModel();
            var domain = _domainService.GetById(domainId);
            model.LoadDomainForWindow(domain);
            return PartialView("_AddDomainGroupsInDomain", model);
        }


        /// <summary>
        /// Get domain groups to be associated with a domain
        /// </summary>
        /// <param name="text">Text to search</param>
        /// <param name="currentDomainId">Current domain</param>
        /// <returns></returns>
        [HttpGet]
        public IActionResult GetDomainGroups(string text, long? currentDomainId)
        {
            var modelList = new List<DomainGroupsMultiSelectViewModel>();
            var compare = CultureInfo.InvariantCulture.CompareInfo;
            // Here the exclusion is always applied, even when currentDomainId is null; in that
            // case only associations whose DomainId is null can match, so nearly every group is
            // offered.
            var domainInDomainGroups = _domainInDomainGroupService.GetAll();
            // The group order from GetAllOrdered is kept, and the query stays deferred until
            // ToList below.
            var modelDomainGroup = _domainGroupService.GetAllOrdered().Where(d => !domainInDomainGroups.Any(x => x.DomainId == currentDomainId && x.DomainGroupId == d.Id));
            // The label filter needs both search text and a domain id; without either, every group
            // that is not excluded is returned.
            if (text != null && !string.IsNullOrWhiteSpace(text) && currentDomainId != null)
            {
                // Uses the same case-insensitive substring match as GetDomains, applied on top of
                // the exclusion filter.
                modelDomainGroup = modelDomainGroup.Where(d => compare.IndexOf(d.GetLabel(), text, CompareOptions.OrdinalIgnoreCase) >= 0);
            }
            modelList = modelDomainGroup.Select(i =>
          {
              var result = new DomainGroupsMultiSelectViewModel();
              result.LoadDomainGroupsForMultiSelect(i);
              return result;
          }).ToList();
            return Json(modelList);
        }

        /// <summary>
        /// Method to save a new relationship
        /// </summary>
        /// <param name="currentDomain">Id of the domain that is going to be reference to create the new relationship</param>
        /// <param name="selectedDomainGroupsIds">List of Id of the domain groups to create the relationship</param>
        /// <returns>Notification</returns>
        [HttpPost]
        public IActionResult SaveDomainGroupsInDomain(long? currentDomain, List<long> selectedDomainGroupsIds)
        {
            IActionResult result;

            // Mirrors SaveDomainInDomainGroups: a domain id and a non-empty selection are both
            // needed, or a selectDomainGroup info notification is returned.
            if (selectedDomainGroupsIds.Any() && currentDomain != null)
            {
                // get the domain
                var domain = _domainService.GetById((long)currentDomain);

                //create a list to save
                var lista = new List<DomainInDomainGroup>();

                // Makes one association per selected group id, with the domain id fixed; duplicate
                // selections are kept as they are.
                for (int i = 0; i < selectedDomainGroupsIds.Count; i++)
                {

                    //generate the relationship between domain group and the domain
                    var domainInDomainGroup = new DomainInDomainGroup(_domainGroupService, _domainService)
                    {
                        DomainGroupId = selectedDomainGroupsIds[i],
                        DomainId = currentDomain,
                    };

                    lista.Add(domainInDomainGroup);
                }
                try
                {
                    //to show messages
                    var domainGroupLabels = lista.Select(y => y.DomainGroup.GetLabel()).ToList();
                    _domainInDomainGroupService.SaveList(lista);
                    ActiveUserRightsProvider.ReloadNavigationRights();
                    // The success notification lists the group labels joined by ", " and names the
                    // domain as the entity.
                    result = Notification("success", UITranslationProvider.GetLabelFormat("Generic.Notifications", "insertSuccessDIDGFromDomain", string.Join(", ", domainGroupLabels)), domain.GetLabel());
                }
                catch (Exception ex)
                {
                    // On failure the raw exception message is reported against the domain label.
                    result = Notification("error", ex.Message, domain.GetLabel());
                }
            }
            else
            {
                result = Notification("info", UITranslationProvider.GetLabel("Generic.Notifications", "selectDomainGroup"), string.Empty);
            }

            return result;
        }

        /// <summary>
        /// Method to remove the relationship
        /// </summary>
        /// <param name="selectedDomainInDomainGroupIds">List of Selected of Ids of the relationship domain in domain group</param>
        /// <returns> a Colection of Notifications</returns>
        [HttpPost]
        public IActionResult DomainGroupInDomainsDelete(List<long> selectedDomainInDomainGroupIds, long domainId, [DataSourceRequest] DataSourceRequest request)
        {
            var allNotifications = new List<UserNotification>();
            // The empty-selection case is handled exactly as in the group-side delete, with no
            // service call.
            if (!selectedDomainInDomainGroupIds.Any())
            {
                var notification = new UserNotification()
                {
                    NameEntity = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Message = UITranslationProvider.GetLabel("Generic.Notifications", "deleteEmpty"),
                    Type = "info"
                };
                allNotifications.Add(notification);
                return Ok(allNotifications);
            }

            var domainApplicationGroupInAgents = _domainInDomainGroupService.GetAll();
            // The same set lookup as above: duplicate or unknown ids have no effect, and only
            // associations with an Id can be removed.
            var selectedDomainInDomainGroupIdsSet = new SortedSet<long>(selectedDomainInDomainGroupIds);
            var domainInDomainGroupToDelete = domainApplicationGroupInAgents
                .Where(x => x.Id.HasValue && selectedDomainInDomainGroupIdsSet.Contains(x.Id.Value)).ToList();


            try
            {
                // As in the group-side delete, the joined labels are those of the domains, read
                // before the rows are removed.
                var domainLabels = domainInDomainGroupToDelete.Select(y => y.Domain.GetLabel())
                    .ToList();
                _domainInDomainGroupService.DeleteListPhysical(domainInDomainGroupToDelete);
                ActiveUserRightsProvider.ReloadNavigationRights();
                return Notification("success", UITranslationProvider.GetLabel("Generic.Notifications", "deleteSuccessDIDGFromDomain"),
                    string.Join(", ", domainLabels));
            }
            catch (Exception ex)
            {
                // The domain-side error prefix is joined directly to the exception message, and
                // the entity name is left empty.
                return Notification("error", UITranslationProvider.GetLabel("Generic.Notifications", "deleteErrorDIDGFromDomain") + ex.Message, string.Empty);
            }

        }

    }
}
