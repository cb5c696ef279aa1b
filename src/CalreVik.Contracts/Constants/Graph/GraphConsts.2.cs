/*
 * Holds three numeric graph constants; LimitChildren is a short and the other two are ints.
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
