/*
 * Carries the Swagger URL for the API token view.
 */
namespace CalreVik.Front.UI.Areas.Common.Models.ProfileUserMenu;

public class UserApiTokenViewModel
{

    public string SwaggerUrl { get; set; }

    public UserApiTokenViewModel()
    {
    }

}
