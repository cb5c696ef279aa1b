using CalreVik.Connectivity.Core.Connection.OAuthClient;

namespace CalreVik.Connectivity.DataBricks
{
  /// <summary>
  /// Workspace URL and service-principal credentials; the OAuth machine-to-machine token comes from
  /// the workspace's /oidc/v1/token endpoint.
  /// </summary>
  public class DataBricksProvider
  {
    public DataBricksProvider(string url, string clientId, string clientSecret)
    {
      Url = url?.TrimEnd('/');
      ClientId = clientId;
      ClientSecret = clientSecret;
      OAuthParameter = new OAuthParameter(Url + "/oidc/v1/token", ClientId, ClientSecret);
    }

    public string Url { get; }
    public string ClientId { get; }
    public string ClientSecret { get; }
    public OAuthParameter OAuthParameter { get; }
  }
}
