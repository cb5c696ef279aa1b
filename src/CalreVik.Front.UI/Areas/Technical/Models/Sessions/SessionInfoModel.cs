/*
 * Describes sessions for display. Each SessionInfoModel has a key and a list of entries giving
 * each stored key and the name of its value type, and SessionsListInfoModel gathers them for a
 * page. Both collections start empty rather than null.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Technical.Models.Sessions;

public class SessionInfoModel
{
    public string? SessionKey { get; set; }
    public IEnumerable<SessionElementInfoModel> SessionElements { get; set; }

    public SessionInfoModel()
    {
        SessionElements = new List<SessionElementInfoModel>();    
    }
}

public class SessionElementInfoModel
{
    public string? Key { get; set; }

    public string? ValueType { get; set; }
}

public class SessionsListInfoModel : CalreVikViewModelBase
{
    public IEnumerable<SessionInfoModel> SessionList { get; set; }

    public SessionsListInfoModel(IHttpContextAccessor httpContextAccessor) 
        : base(httpContextAccessor)
    {
        SessionList = new List<SessionInfoModel>();
    }
}
