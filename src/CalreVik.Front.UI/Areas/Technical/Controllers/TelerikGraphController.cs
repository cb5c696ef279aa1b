/*
 * Serves a Telerik diagram demo page and JSON endpoints that give the client fixed sample graphs,
 * a 200-node chain, hierarchy nodes placed relative to a given point, and nodes built from user
 * groups and users. The constructor loads the first groups and users the services return, so both
 * services are queried each time the controller is built. CurrentGraph and indexInGraph record
 * which node names this instance has already sent and the last index used. CreateJsonNodesAndLinks
 * uses them to skip repeats after InitialiseGraph has added the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Front.BLL.MVC.RightManagement;
using Microsoft.AspNetCore.Mvc;
using CalreVik.Front.UI.Areas.Technical.Data.GraphSamples;
using CalreVik.Front.UI.Areas.Technical.Models;
using CalreVik.Framework.DAL;

namespace CalreVik.Front.UI.Areas.Technical.Controllers
{
    [RequireAuthentication]
    [Area("Technical")]
    public class TelerikGraphController : Controller
    {
        #region Private Attributes 

        private readonly IUserService _userService;
        private readonly IUserGroupService _userGroupService;
        /// <summary>
        /// Maps each node name already sent to its link index; the root gets 0 and later names take
        /// increasing values from indexInGraph.
        /// </summary>
        private readonly Dictionary<string, long?> CurrentGraph = new Dictionary<string, long?>();
        private long? indexInGraph = 0;
        /// <summary>
        /// Next x for a user node: it starts at 100 on each load and advances by 200 per node.
        /// </summary>
        private int _currentX;
        private List<UserGroup> _userGroups;
        private List<CalreVik.BLL.Core.Entities.Users.User> _users;

        #endregion

        public TelerikGraphController(IUserService userService, IUserGroupService userGroupService)
        {
            _userService = userService;
            _userGroupService = userGroupService;
            // Loading here lets the user endpoints read the lists without a separate load call.
            LoadUserGroupAndUsers();
        }

        public IActionResult Index()
        {
            return View();
        }


        public JsonResult GraphStructure()
        {
            var expectedData = TelerikGraphExample.TelerikGraphData;
            var jsonResponse = new JsonResult(expectedData);
            return jsonResponse;
        }

        public JsonResult AddTableToColumn()
        {
            var releaderNode = new TelerikImproveNode()
            {
                x = 891,
                y = 230,
                id = 15,
                firstName = "Table",
                lastName = "Test",
                image = "TBL.png",
                title = "Developpeur",
                colorScheme = "#0000ff"
            };
            var jsonResponse = new JsonResult(releaderNode);
            return jsonResponse;
        }

        public JsonResult Add200NodesOnGraphe()
        {
            List<TelerikImproveNode> NodeList = new List<TelerikImproveNode>();
            List<TelerikLink> linksList = new List<TelerikLink>();
            // Ids run from 2500 to 2699; each node after the first is linked from the previous id,
            // giving one chain of 199 links, and no x or y is set.
            int idCounter = 2500;
            for (int i = 0; i < 200; i++)
            {
                NodeList.Add(new TelerikImproveNode()
                {
                    id = idCounter,
                    firstName = "Prenom" + idCounter,
                    lastName = "Nom" + idCounter,
                    image = "col.png",
                    title = "Developpeur",
                    colorScheme = "#0000ff"
                });
                if (i > 0)
                {
                    linksList.Add(new TelerikLink() { from = idCounter - 1, to = idCounter });
                }
                idCounter++;
                
            }
            var data = new TelerikDataImprove { nodes = NodeList, links = linksList };
            var jsonResponse = new JsonResult(data);
            return jsonResponse;

        }
        public IActionResult InitialiseGraph()
        {
            var initialNode = new TelerikNode()
            {
                text = "CAPV",
                x = 200,
                y = 200
            };
            // Adds the root that new metadata nodes link from; Dictionary.Add throws if this
            // instance already holds CAPV.
            CurrentGraph.Add("CAPV", 0);
            var jsonResponse = new JsonResult(initialNode);
            return jsonResponse;
        }

        public JsonResult AddHierarchyOnTable(int id, int x, int y)
        {
            // Places a database node 270 to the left of the given point and a server node 540 to
            // the left, both at the same y; id is not read and the node ids are fixed.
            List<TelerikImproveNode> NodeList = new List<TelerikImproveNode>();
            NodeList.Add(new TelerikImproveNode() { x = x - 270, y = y, id = 10000, firstName = "Database", lastName = "Database", image = "bdd.png", title = "Unknow", colorScheme = "#C5B" });
            NodeList.Add(new TelerikImproveNode() { x = x - 540, y = y, id = 10001, firstName = "Serveur", lastName = "Serveur", image = "srv.png", title = "Unknow", colorScheme = "#2AA" });
            var jsonResponse = new JsonResult(NodeList);
            return jsonResponse;
        }
        public Dictionary<string, List<long>> GetMetadataToAdd(int id)
        {
            // Ignores id; each of the four names carries the [x, y] pair used as its position.
            Dictionary<string, List<long>> MetadataList = new Dictionary<string, List<long>>();
            MetadataList.Add("Prix", new List<long>() { 0, 200 });
            MetadataList.Add("Quantité", new List<long>() { 200, 0 });
            MetadataList.Add("Ventes", new List<long>() { 400, 200 });
            MetadataList.Add("AMOUNT_SOLD", new List<long>() { 200, 400 });
            return MetadataList;

        }
        public JsonResult CreateJsonNodesAndLinks(int id)
        {

            List<TelerikNode> NodeList = new List<TelerikNode>();
            List<TelerikLink> linksList = new List<TelerikLink>();
            // Any id other than 0 returns empty node and link lists.
            if (id == 0)
            {
                Dictionary<string, List<long>> Metadata = GetMetadataToAdd(id);
                foreach (var element in Metadata)
                {
                    // Names already in CurrentGraph are skipped. On the first call Prix gets index
                    // 1 at (0, 200), then Quantité gets 2, Ventes 3 and AMOUNT_SOLD 4, and each is
                    // linked from 0.
                    if (!CurrentGraph.ContainsKey(element.Key))
                    {
                        CurrentGraph.Add(element.Key, ++indexInGraph);
                        NodeList.Add(new TelerikNode() { text = element.Key, x = (element.Value)[0], y = (element.Value)[1] });
                        linksList.Add(new TelerikLink() { from = 0, to = indexInGraph});
                    }
                }
            }
            var data = new TelerikData { nodes = NodeList, links = linksList };
            var jsonResponse = new JsonResult(data);
            return jsonResponse;
        }

        //Code Nouveau Test USerGroup User

        public void LoadUserGroupAndUsers()
        {
            // Takes the first three groups and the first ten users in the order the services
            // return them.
            _userGroups = _userGroupService.GetAll().Take(3).ToList();
            _users = _userService.GetAll().Take(10).ToList();
            _currentX = 100;
        }

        public IActionResult InitialiseGraphForUsers()
        {
            List<TelerikNode> NodeList = new List<TelerikNode>();
            Dictionary<string, List<long>> MetadataList = new Dictionary<string, List<long>>();
            int i = 200;
            foreach (var group in _userGroups)
            {
                // Groups sit at x 200, 400 and 600 on y 200; a repeated InternalName makes Add
                // throw.
                MetadataList.Add(group.InternalName, new List<long>() { i, 200 });
                i += 200;
            }
            foreach (var element in MetadataList)
            {
                NodeList.Add(new TelerikNode() { text = element.Key, x = element.Value[0], y = element.Value[1] });
            }
            var jsonResponse = new JsonResult(NodeList);
            return jsonResponse;
        }

        public JsonResult CreateJsonNodesAndLinksForUsers(string id)
        {
            // Reloading also resets _currentX to 100, so positions restart on every call.
            LoadUserGroupAndUsers();
            List<TelerikNode> NodeList = new List<TelerikNode>();
            List<TelerikLink> linksList = new List<TelerikLink>();
            foreach (var user in _users)
            {
                if (user.Id > 2)
                {
                    var userName = user.FirstName + " " + user.LastName;
                    foreach (var group in _userGroups)
                    {
                        // Adds one node per user with Id above 2 for each loaded group whose
                        // InternalName equals id; with no match the response is empty. Example:
                        // two such users and one matching group give nodes at x 100 and 300, y
                        // 400.
                        if (group.InternalName == id)
                        {
                            NodeList.Add(new TelerikNode() { text = userName, x = _currentX, y = 400 });
                            _currentX += 200;
                        }
                    }
                }
            }
            // Links stay empty here.
            var data = new TelerikData { nodes = NodeList, links = linksList };
            var jsonResponse = new JsonResult(data);
            return jsonResponse;
        }
    }
}
