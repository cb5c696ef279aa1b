// Stand-in for Kendo.Mvc (Telerik UI for ASP.NET Core), which is not served by NuGet.
// Namespaces that views import (using directives) but whose members they do not call; a
// namespace exists only through a type, so each holds one empty marker.
namespace Kendo.Mvc.UI.TagHelpers { public static class StandInNamespace { } }
namespace Kendo.Mvc.UI.Grid { public static class StandInNamespace { } }
namespace Kendo.Mvc.UI.RangeSlider { public static class StandInNamespace { } }
namespace Kendo.Mvc.UI.Notification { public static class StandInNamespace { } }
namespace Kendo.Mvc.UI.Combobox { public static class StandInNamespace { } }
namespace Kendo.Mvc.UI.Extensions { public static class StandInNamespace { } }
namespace Kendo.Mvc.UI.Layout { public static class StandInNamespace { } }
namespace Kendo.Mvc.ClientHandlers { public static class StandInNamespace { } }
namespace Kendo.Mvc.Infrastructure.Extensions { public static class StandInNamespace { } }
namespace Kendo.Mvc.Export { public static class StandInNamespace { } }
namespace Kendo.Mvc.ExpressionBuilder { public static class StandInNamespace { } }
namespace Kendo.Mvc.ApplicationBuilderExtensions { public static class StandInNamespace { } }
namespace Kendo.Mvc.Filters { public static class StandInNamespace { } }
namespace Kendo.Mvc.Rendering { public static class StandInNamespace { } }
namespace Kendo.Mvc.Security { public static class StandInNamespace { } }

namespace Kendo.Mvc.UI.Fluent
{
    /// <summary>Named by a view's using alias only.</summary>
    public interface IGridRowPropertyBuilder<T>
    {
    }

    /// <summary>Named by a view's using alias only.</summary>
    public interface IGridRowTemplateBuilder<T>
    {
    }
}
