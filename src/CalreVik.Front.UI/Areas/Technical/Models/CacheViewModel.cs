/*
 * View model for a cache page, holding a message and cache details, with help and profile buttons
 * switched on.
 */
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Technical.Models;

public class CacheViewModel : CalreVikViewModelBase
{
    public CacheViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
    {
        // Both flags are set in the constructor, so every instance starts with them on.
        DisplayingHelp = true;
        DisplayingUserProfileButton = true;
    }
    public string Message { get; set; }
    public string CacheInfo { get; set; }
}
