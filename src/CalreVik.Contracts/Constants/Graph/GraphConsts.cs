/*
 * Numeric graph settings, where LimitChildren is a short while the other two are int.
 */
namespace CalreVik.Contracts.Constants.Graph
{
    public static class GraphConsts
    {
        public const int DefaultDeployment = 2;
        public const int DeploymentOnClick = 1;
        public const short LimitChildren = 20;
    }
}
