using System.Text.Json.Serialization;

namespace CalreVik.Connectivity.Cognos.Model
{
    /// <summary>
    /// A data module specification (JSON) or a Framework Manager project read from its XML.
    /// </summary>
    public class CognosModuleJson
    {
        public string Identifier { get; set; }

        public string Label { get; set; }

        [JsonPropertyName("querySubject")]
        public List<CognosQuerySubjectJson> QuerySubjects { get; set; } = new List<CognosQuerySubjectJson>();

        /// <summary>
        /// The sources of the module (a data server schema or an uploaded file).
        /// </summary>
        [JsonPropertyName("useSpec")]
        public List<CognosUseSpecJson> UseSpecs { get; set; } = new List<CognosUseSpecJson>();
    }

    /// <summary>
    /// A base module: the tables of one data server schema named by its container.
    /// </summary>
    public class CognosBaseModuleJson : CognosModuleJson
    {
        public string Container { get; set; }
    }

    public class CognosUseSpecJson
    {
        public string Type { get; set; }

        public string SearchPath { get; set; }
    }

    public class CognosQuerySubjectJson
    {
        public string Identifier { get; set; }

        public string Label { get; set; }

        /// <summary>
        /// Folders holding the query subject, e.g. "Model.Sales".
        /// </summary>
        public string Path { get; set; }

        public string Sql { get; set; }

        public string DataSourceRef { get; set; }

        [JsonPropertyName("item")]
        public List<CognosItemJson> Items { get; set; } = new List<CognosItemJson>();
    }

    public class CognosItemJson
    {
        public CognosQueryItemJson QueryItem { get; set; }
    }

    public class CognosQueryItemJson
    {
        public string Identifier { get; set; }

        public string Label { get; set; }

        public string Expression { get; set; }

        public string Usage { get; set; }

        public string Datatype { get; set; }

        public string RegularAggregate { get; set; }

        public bool Nullable { get; set; }
    }

    /// <summary>
    /// Where a source lives: data source, database (catalog) and schema or file name.
    /// </summary>
    public record CognosSourceResult(string DataSourceName, string DatabaseName, string Name);

    /// <summary>
    /// A dashboard (exploration) specification; only the layout and the data items of its
    /// widgets are read.
    /// </summary>
    public class CognosExplorationJson
    {
        public string Name { get; set; }

        public CognosLayoutItemJson Layout { get; set; }
    }

    /// <summary>
    /// An item of the layout tree: a tab, a container or a widget.
    /// </summary>
    public class CognosLayoutItemJson
    {
        public string Type { get; set; }

        public CognosTitleJson Title { get; set; }

        public List<CognosLayoutItemJson> Items { get; set; } = new List<CognosLayoutItemJson>();

        public CognosFeaturesJson Features { get; set; }
    }

    public class CognosTitleJson
    {
        public CognosTranslationTableJson TranslationTable { get; set; }
    }

    public class CognosTranslationTableJson
    {
        [JsonPropertyName("Default")]
        public string Name { get; set; }
    }

    public class CognosFeaturesJson
    {
        [JsonPropertyName("Models_internal")]
        public CognosModelsInternalJson ModelsInternal { get; set; }
    }

    public class CognosModelsInternalJson
    {
        public CognosWidgetDataJson Data { get; set; }
    }

    public class CognosWidgetDataJson
    {
        public List<CognosDataViewJson> DataViews { get; set; } = new List<CognosDataViewJson>();
    }

    public class CognosDataViewJson
    {
        public List<CognosDataItemJson> DataItems { get; set; } = new List<CognosDataItemJson>();
    }

    public class CognosDataItemJson
    {
        public string ItemId { get; set; }
    }
}
