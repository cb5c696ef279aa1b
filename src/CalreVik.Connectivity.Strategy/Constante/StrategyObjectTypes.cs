namespace CalreVik.Connectivity.Strategy.Constante
{
    /// <summary>
    /// Object types of the Strategy REST API, by the numbers the folder listings give.
    /// </summary>
    public enum StrategyObjectTypesEnum
    {
        Report = 3,
        Metric = 4,
        Prompt = 6,
        Folder = 8,
        Attribute = 12,
        Fact = 13,
        HierarchyOfAttribute = 14,
        Dossier = 55,
        DrillMap = 56
    }

    /// <summary>
    /// The names the API gives the object types in its "type" and "subType" fields.
    /// </summary>
    public static class StrategyObjectTypes
    {
        public static string GetObjectTypesName(StrategyObjectTypesEnum type) => GetObjectTypesName((int)type);

        public static string GetObjectTypesName(int type)
        {
            switch ((StrategyObjectTypesEnum)type)
            {
                case StrategyObjectTypesEnum.Report: return "report";
                case StrategyObjectTypesEnum.Metric: return "metric";
                case StrategyObjectTypesEnum.Prompt: return "prompt";
                case StrategyObjectTypesEnum.Folder: return "folder";
                case StrategyObjectTypesEnum.Attribute: return "attribute";
                case StrategyObjectTypesEnum.Fact: return "fact";
                case StrategyObjectTypesEnum.HierarchyOfAttribute: return "dimension";
                case StrategyObjectTypesEnum.Dossier: return "document_definition";
                case StrategyObjectTypesEnum.DrillMap: return "drill_map";
                default: return type.ToString();
            }
        }
    }
}
