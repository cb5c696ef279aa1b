using Autofac;

namespace CalreVik.BLL.Services.Connectivity.ApiClient;

/// <summary>
/// Resolves the API client registered under the given name; a name with no client registered
/// throws ComponentNotRegisteredException.
/// </summary>
public class ApiClientFactory : IApiClientFactory
{
    private readonly ILifetimeScope _lifetimeScope;

    public ApiClientFactory(ILifetimeScope lifetimeScope)
    {
        _lifetimeScope = lifetimeScope;
    }

    public IApiClient Create(string name) => _lifetimeScope.ResolveNamed<IApiClient>(name);
}
