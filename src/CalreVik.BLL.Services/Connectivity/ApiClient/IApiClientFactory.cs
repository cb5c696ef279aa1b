using CalreVik.Connectivity.Models.Cartography.Elements;

namespace CalreVik.BLL.Services.Connectivity.ApiClient;

/// <summary>
/// Gives the API client of a technology by its name, for example "PowerBiApiService".
/// </summary>
public interface IApiClientFactory
{
    IApiClient Create(string name);
}

/// <summary>
/// Client of a technology's own API: discovers its elements and reports the base URI it calls.
/// </summary>
public interface IApiClient
{
    Task<ApiDiscoverElementsResponse> DiscoverElements(List<ConnectivityParameters> settingValues);

    Task<Uri> GetApiUriBase();
}

/// <summary>
/// Elements discovered through a technology's API, as a tree.
/// </summary>
public class ApiDiscoverElementsResponse
{
    public List<ICartographyElement> CartographyHierarchicalGraph { get; set; } = new List<ICartographyElement>();
}
