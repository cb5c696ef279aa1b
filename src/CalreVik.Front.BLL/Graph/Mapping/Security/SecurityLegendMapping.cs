/*
 * Builds the fixed legend shown beside the security graph. It has four entries: the key header,
 * users, user groups and roles. Labels come in the current UI language through the translation
 * provider, and the icons and colors match the nodes built for the same graph.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.Graph.Model.Common;

namespace CalreVik.Front.BLL.Graph.Mapping.Security
{
  public class SecurityLegendMapping : ISecurityLegendMapping
  {
    private readonly IUITranslationProvider _translationProvider;

    public SecurityLegendMapping(IUITranslationProvider translationProvider)
    {
      _translationProvider = translationProvider;
    }

    public GraphLegendModel GetSecurityLegend()
    {
      // The six lists are parallel, so index i of each list describes one legend row. Rows sit at
      // x 10 and y 10, 100, 190 and 280, each 90 below the previous one. The header row at index 0
      // has an empty icon. Adding a row means adding one item to every list.
      var securityLegend = new GraphLegendModel
      {
        Id = "Legend",
        Legend = true,
        X = new List<int>
        {
          10,
          10,
          10,
          10
        },
        Y = new List<int>
        {
          10,
          100,
          190,
          280
        },
        Types = new List<string>
        {
          _translationProvider.GetLabel("UI.Administration.SecurityOverview", "key"),
          _translationProvider.GetLabel("Generic.Labels", "users"),
          _translationProvider.GetLabel("UI.Administration.UserGroupInUserGroupsAction", "chooseAddGroup"),
          _translationProvider.GetLabel("Generic.Labels", "roles")
        },
        Icons = new List<string>
        {
          "",
          "/media/SecurityPictures/user.png",
          "/media/SecurityPictures/group.png",
          "/media/SecurityPictures/role.png"
        },
        Colors = new List<string>()
        {
          "#66B4F0",
          "#85C630",
          "#6E81BD",
          "#FF483D"
        },
        TextColors = new List<string>
        {
          "#FFF",
          "#FFF",
          "#FFF",
          "#FFF"
        }
      };
      return securityLegend;
    }
  }
}
