// Stand-in for LigerShark.WebOptimizer.Less (not served by the registry here).
// There is no LESS compiler: a .less bundle is served as the concatenation of its files,
// which is right for files written in plain CSS (the subset of LESS without variables/mixins).
using WebOptimizer;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class LessPipelineExtensions
    {
        public static IAsset AddLessBundle(this IAssetPipeline pipeline, string route, params string[] sourceFiles)
        {
            return pipeline.AddBundle(route, "text/css; charset=UTF-8", sourceFiles).Concatenate();
        }

        public static IAsset CompileLess(this IAsset asset)
        {
            return asset;
        }
    }
}
