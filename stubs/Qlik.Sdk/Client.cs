// Stand-in for the Qlik Sense .NET SDK (not served by the registry here): sheets, master
// objects and the visualization types the code switches on.
using Newtonsoft.Json.Linq;
using Qlik.Engine;

namespace Qlik.Sense.Client
{
    public interface ISheet
    {
        string Id { get; }
        SheetLayout Layout { get; }
    }

    public class Sheet : ISheet
    {
        public string Id { get; set; }
        public SheetLayout Layout { get; set; }
    }

    public class SheetLayout
    {
        [Newtonsoft.Json.JsonProperty("qMeta")]
        public SheetMeta Meta { get; set; } = new SheetMeta();

        [Newtonsoft.Json.JsonProperty("cells")]
        public IEnumerable<SheetCell> Cells { get; set; }
    }

    public class SheetMeta
    {
        [Newtonsoft.Json.JsonProperty("title")]
        public string Title { get; set; }
    }

    public interface ISheetCell
    {
        string Name { get; }
        string Type { get; }
        int Col { get; }
        int Row { get; }
        int Colspan { get; }
        int Rowspan { get; }
    }

    public class SheetCell : ISheetCell
    {
        [Newtonsoft.Json.JsonProperty("name")]
        public string Name { get; set; }

        [Newtonsoft.Json.JsonProperty("type")]
        public string Type { get; set; }

        [Newtonsoft.Json.JsonProperty("col")]
        public int Col { get; set; }

        [Newtonsoft.Json.JsonProperty("row")]
        public int Row { get; set; }

        [Newtonsoft.Json.JsonProperty("colspan")]
        public int Colspan { get; set; }

        [Newtonsoft.Json.JsonProperty("rowspan")]
        public int Rowspan { get; set; }
    }

    public interface IMasterObject
    {
        string Id { get; }
        MasterObjectProperties Properties { get; }
    }

    public class MasterObject : IMasterObject
    {
        public string Id { get; set; }
        public MasterObjectProperties Properties { get; set; }
    }

    public class MasterObjectProperties : GenericObjectProperties
    {
        public MasterObjectProperties(JObject json) : base(json)
        {
            MasterVersion = json?["masterVersion"]?.ToString();
        }

        public string MasterVersion { get; }
    }

    public static class AppExtensions
    {
        /// <summary>
        /// The sheets of the app with their layout (title and cells).
        /// </summary>
        public static IEnumerable<ISheet> GetSheets(this IApp app)
        {
            var engineApp = (Engine.App)app;
            return engineApp.ObjectIds("sheet").Select(id => (ISheet)new Sheet
            {
                Id = id,
                Layout = engineApp.Layout(engineApp.OpenObject("GetObject", id)).ToObject<SheetLayout>()
            }).ToList();
        }
    }
}

namespace Qlik.Sense.Client.Visualizations
{
    public class Barchart : GenericObject { }
    public class Combochart : GenericObject { }
    public class Gauge : GenericObject { }
    public class Histogram : GenericObject { }
    public class Kpi : GenericObject { }
    public class Linechart : GenericObject { }
    public class Piechart : GenericObject { }
    public class Pivottable : GenericObject { }
    public class Scatterplot : GenericObject { }
    public class Table : GenericObject { }
    public class TextImage : GenericObject { }
    public class Treemap : GenericObject { }
    public class WaterfallChart : GenericObject { }
    public class Widget : GenericObject { }

    internal static class VisualizationTypes
    {
        public static GenericObject Create(string type) => type switch
        {
            "barchart" => new Barchart(),
            "combochart" => new Combochart(),
            "gauge" => new Gauge(),
            "histogram" => new Histogram(),
            "kpi" => new Kpi(),
            "linechart" => new Linechart(),
            "piechart" => new Piechart(),
            "pivot-table" => new Pivottable(),
            "scatterplot" => new Scatterplot(),
            "table" => new Table(),
            "text-image" => new TextImage(),
            "treemap" => new Treemap(),
            "waterfallchart" => new WaterfallChart(),
            "qlik-widget" => new Widget(),
            _ => new GenericObject()
        };
    }
}
