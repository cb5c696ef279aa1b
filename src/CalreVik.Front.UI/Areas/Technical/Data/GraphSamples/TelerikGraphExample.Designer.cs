using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace CalreVik.Front.UI.Areas.Technical.Data.GraphSamples;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[DebuggerNonUserCode]
internal class TelerikGraphExample
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal TelerikGraphExample()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null)
            {
                var manager = new ResourceManager("CalreVik.Front.UI.Areas.Technical.Data.GraphSamples.TelerikGraphExample", typeof(TelerikGraphExample).Assembly);
                resourceMan = manager;
            }
            return resourceMan;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
        get { return resourceCulture; }
        set { resourceCulture = value; }
    }

    internal static string TelerikGraphBigData
    {
        get { return ResourceManager.GetString("TelerikGraphBigData", resourceCulture); }
    }

    internal static string TelerikGraphData
    {
        get { return ResourceManager.GetString("TelerikGraphData", resourceCulture); }
    }

    internal static string TelerikGraphDataLongChain
    {
        get { return ResourceManager.GetString("TelerikGraphDataLongChain", resourceCulture); }
    }
}
