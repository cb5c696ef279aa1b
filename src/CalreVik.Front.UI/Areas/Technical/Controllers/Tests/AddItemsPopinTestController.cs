/*
 * Serves a development-only test page for a popin that adds items to a user group. Index looks up
 * the group named "Administrator" and passes its id to the view. AddItems renders the popin
 * partial for a given group id. GetSuggestions returns groups and users built in memory on each
 * call, filtered and sent as JSON. ValidPopin answers the popin's submission without storing
 * anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Technical.Models.Tests.AddItemToList;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Technical.Controllers.Tests
{
    [Area("Technical")]
    [RequireAuthentication]
    [FeatureRequirement("Development")]
    public class AddItemsPopinTestController : CalreVikControllerBase
    {
        private readonly IUserGroupService _userGroupService;

        public AddItemsPopinTestController(IUserGroupService userGroupService)
        {
            _userGroupService = userGroupService;
        }

        public IActionResult Index()
        {
            // The result is used directly, so the page relies on a group with exactly this name.
            var administrateurs = _userGroupService.GetByName("Administrator");
            EditGroupModel model = new()
                {
                    Id = administrateurs.Id
                };
            return View("Index", model);
        }

        public IActionResult AddItems(long id)
        {
            var res = new AddItemsToGroupModel();
            var group = _userGroupService.GetById(id);
            // The popin gets the group's id and label from here; ValidPopin later receives that id
            // back as currentGroup.
            res.GroupId = group.Id.Value;
            res.GroupLabel = group.GetLabel();
            return PartialView("_AddItemsPopin", res);
        }

        [HttpGet]
        public IActionResult GetSuggestions(string type, string text)
        {
            var result = new List<ItemModel>();
            var compare = System.Globalization.CultureInfo.InvariantCulture.CompareInfo;
            // A null, empty or whitespace type returns groups and then users. "groups" or "users"
            // must match exactly, and any other type yields an empty list.
            if (string.IsNullOrWhiteSpace(type) || type == "groups")
            {
                //GroupsTest
                var groups = new List<ItemModel>();
                // Builds 100 groups, "Group 000" to "Group 099", with ids "G000" to "G099". A text
                // of "05" keeps Group 005 and Group 050 to 059, which is eleven items.
                foreach (var i in Enumerable.Range(0, 100))
                {
                    groups.Add(new ItemModel
                    {
                        ItemName = "Group " + i.ToString("000"),
                        ItemID = "G" + i.ToString("000")
                    });
                }
                // A null text keeps every item. Otherwise it is an ordinal, case-insensitive
                // substring match, and an empty text also keeps every item.
                result.AddRange(groups.Where(p => text == null || compare.IndexOf(p.ItemName, text, System.Globalization.CompareOptions.OrdinalIgnoreCase) >= 0));
            }

            if (string.IsNullOrWhiteSpace(type) || type == "users")
            {
                //UsersTest
                var users = new string[] { "Steven White", "Nancy King", "Anne King", "Nancy Davolio", "Robert Davolio", "Michael Leverling", "Andrew Callahan", "Michael Suyama", "Anne King", "Laura Peacock", "Robert Fuller", "Janet White", "Nancy Leverling", "Robert Buchanan", "Andrew Fuller", "Anne Davolio", "Andrew Suyama", "Nige Buchanan", "Laura Fuller" };
                // Ids follow array position, so the repeated "Anne King" gets both U002 and U008.
                // A text of "king" therefore returns U001, U002 and U008.
                var users2persist = users.Select((u, i) => new ItemModel()
                {
                    ItemID = "U" + i.ToString("000"),
                    ItemName = u
                });

                result.AddRange(users2persist.Where(p => text == null || compare.IndexOf(p.ItemName, text, System.Globalization.CompareOptions.OrdinalIgnoreCase) >= 0));
            }

            return Json(result);
        }

        public IActionResult ValidPopin(long currentGroup, List<string> children)
        {
            var ids = children;
            // Only the number of submitted ids is reported back, together with the parent id.
            return Json(new {Parent = currentGroup, Added = ids.Count});
        }
    }
}
