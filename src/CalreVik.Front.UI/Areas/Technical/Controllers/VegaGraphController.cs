/*
 * Feeds a Vega graph demo with a fixed graph specification and with nodes and links built from the
 * first ten user groups and ten users. Groups and users are loaded once in the constructor and
 * read by every node and link method. Links refer to nodes by position, so
 * CreateJsonLinksBetweenUserAndUsergroup lines up only with the order CreateJsonNodeForUser
 * produces: groups first, then users that belong to at least one group.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.UI.Areas.Technical.Data.GraphSamples;
using CalreVik.Front.UI.Areas.Technical.Models;
using Newtonsoft.Json.Linq;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [RequireAuthentication]
    [Area("Technical")]
    public class VegaGraphController : Controller
    {
        private readonly IUserService _userService;
        private readonly IUserGroupService _userGroupService;
        private List<UserGroup> _userGroups;
        private List<CalreVik.BLL.Core.Entities.Users.User> _users;

        public VegaGraphController(IUserService userService, IUserGroupService userGroupService)
        {
            _userService = userService;
            _userGroupService = userGroupService;
            LoadUserGroupAndUsers();
        }

        public IActionResult Index()
        {
            return View();
        }

        public void LoadUserGroupAndUsers()
        {
            _userGroups = _userGroupService.GetAll().Take(10).ToList();
            _users = _userService.GetAll().Take(10).ToList();
        }

        public JsonResult GraphStructure()
        {
            // Parsed into a JObject instead of being returned as the raw string, which JsonResult
            // would send as one quoted JSON string.
            var expectedData = JObject.Parse(VegaGraphExample.VegaGraphStructure);
            var jsonResponse = new JsonResult(expectedData);
            return jsonResponse;
        }

        public JsonResult CreateJsonNodeForUser()
        {
            List<NodesGraphViewModel> NodeList = new List<NodesGraphViewModel>();
            foreach (var group in _userGroups)
            {
                // A group's index is its negated Id, which keeps it apart from the user ids in the
                // same list.
                NodeList.Add(new NodesGraphViewModel()
                {
                    name = group.InternalName,
                    index = -group.Id,
                    color = "#00F",
                    traffic = 3000,
                    image = "/images/Graph/OBJ.png",
                    shape = "circle"
                });
            };
            foreach (var user in _users)
            {
                // Users with no group membership are left out; the link source count below leaves
                // them out the same way.
                if (user.UserInUserGroups.Count > 0)
                {
                    NodeList.Add(new NodesGraphViewModel()
                    {
                        name = user.FirstName + " " + user.LastName,
                        index = user.Id,
                        color = "#F00",
                        traffic = 3000,
                        image = "/images/Graph/info.png",
                        shape = "M0,.5L.6,.8L.5,.1L1,-.3L.3,-.4L0,-1L-.3,-.4L-1,-.3L-.5,.1L-.6,.8L0,.5Z"
                    });
                }
            }

            return Json(new { nodes = NodeList });
        }

        public JsonResult CreateJsonLinksBetweenUserAndUsergroup()
        {
            List<LinksGraphViewModel> LinkList = new List<LinksGraphViewModel>();

            // Groups take positions 0 to count−1 in the node list, so user positions start at this
            // count.
            var usergroupListLenght = _userGroups.Count;
            for (int i = 0; i < _users.Count; i++)
            {
                foreach (var item in _users[i].UserInUserGroups)
                {
                    // IndexOf relies on UserGroup equality; a membership whose group is not among
                    // the loaded ten gives -1 and makes no link.
                    var IndexOfGroup = _userGroups.IndexOf(item.UserGroup);
                    if (IndexOfGroup < 0)
                        continue;
                    // Source adds the number of earlier users with memberships. Example: with
                    // three groups, where users 0 and 2 are in groups and user 1 is in none, user
                    // 0 is at 3 and user 2 at 3 + 1 = 4; target is the group's position in the
                    // list.
                    LinkList.Add(new LinksGraphViewModel() { source = usergroupListLenght + _users.Take(i).Count(u => u.UserInUserGroups.Count > 0), target = IndexOfGroup, type = "#aaf" });
                }
            }
            return Json(new { links = LinkList });

        }

        public JsonResult CreateJsonNodesUserGroupsAndUsers()
        {
            List<NodesGraphViewModel> NodeList = new List<NodesGraphViewModel>();
            // Puts users with memberships before groups, the reverse of CreateJsonNodeForUser, so
            // position 0 is the first such user.
            foreach (var user in _users)
            {
                if (user.UserInUserGroups.Count > 0)
                {
                    NodeList.Add(new NodesGraphViewModel()
                    {
                        name = user.FirstName + " " + user.LastName,
                        index = user.Id,
                        color = "#F00",
                        traffic = 3000,
                        image = "/images/Graph/info.png",
                        shape = "M0,.5L.6,.8L.5,.1L1,-.3L.3,-.4L0,-1L-.3,-.4L-1,-.3L-.5,.1L-.6,.8L0,.5Z"
                    });
                }
            };
            foreach (var group in _userGroups)
            {
                NodeList.Add(new NodesGraphViewModel()
                {
                    name = group.InternalName,
                    index = -group.Id,
                    color = "#00F",
                    traffic = 3000,
                    image = "/images/Graph/OBJ.png",
                    shape = "circle"
                });
            };

            return Json(new { nodes = NodeList });
        }

        public JsonResult CreateJsonLinksUserGroupsAndUsers()
        {
            List<LinksGraphViewModel> LinkList = new List<LinksGraphViewModel>();
            // These links are a fixed pattern that does not depend on the loaded data. For i from
            // 0 to 8 they go i→i+10 and i→i+9 (for example 0→10 and 0→9), plus 10→19: 19 links in
            // all, pointing at positions up to 19.
            for (int i = 0; i < 9; i++)
            {
                LinkList.Add(new LinksGraphViewModel() { source = i, target = i + 10, type = "#aaf" });
                LinkList.Add(new LinksGraphViewModel() { source = i, target = i + 9, type = "#aaf" });
            }
            LinkList.Add(new LinksGraphViewModel() { source = 10, target = 19, type = "#aaf" });
            return Json(new { links = LinkList });
        }

    }
}
