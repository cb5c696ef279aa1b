using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace CalreVik.Front.UI.Areas.Technical.Data.GraphSamples;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
[DebuggerNonUserCode]
internal class VegaGraphExample
{
    private static ResourceManager resourceMan;

    private static CultureInfo resourceCulture;

    internal VegaGraphExample()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (resourceMan == null)
            {
                var manager = new ResourceManager("CalreVik.Front.UI.Areas.Technical.Data.GraphSamples.VegaGraphExample", typeof(VegaGraphExample).Assembly);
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

    internal static string VegaGraphStructure
    {
        get { return ResourceManager.GetString("VegaGraphStructure", resourceCulture); }
    }

    internal static string VegaGraphSecurityOverview
    {
        get { return ResourceManager.GetString("VegaGraphSecurityOverview", resourceCulture); }
    }
}
