/*
 * Names four start pages, each value spelled as its constant's name.
 */
namespace CalreVik.Contracts.Constants.StartPages;

public class StartPageKeys
{
    public const string PortalHomePage = "PortalHomePage";
    public const string SearchPage = "SearchPage";
    public const string AdvancedModulePage = "AdvancedModulePage";
    public const string DataMarketplacePage = "DataMarketplacePage";
}
