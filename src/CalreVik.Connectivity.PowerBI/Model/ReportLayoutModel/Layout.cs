using CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.VisualContainerQuery;

namespace CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel
{
    /// <summary>
    /// The Report/Layout part of a .pbix (JSON): its pages (sections) and their visuals. The
    /// config and query of a visual are JSON texts of their own.
    /// </summary>
    public class Layout
    {
        public List<Section> sections { get; set; } = new List<Section>();
    }

    public class Section
    {
        public string id { get; set; }
        public string name { get; set; }
        public string displayName { get; set; }
        public string config { get; set; }
        public List<VisualContainer> visualContainers { get; set; } = new List<VisualContainer>();
    }

    public class VisualContainer
    {
        public string config { get; set; }
        public string query { get; set; }
    }
}

namespace CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.VisualContainerConfig
{
    /// <summary>
    /// The config of a visual; since 2020 the query of the visual is its prototypeQuery.
    /// </summary>
    public class VisualContainersConfig
    {
        public SingleVisual SingleVisual { get; set; }
    }

    public class SingleVisual
    {
        public Query PrototypeQuery { get; set; }
    }
}

namespace CalreVik.Connectivity.PowerBI.Model.ReportLayoutModel.VisualContainerQuery
{
    /// <summary>
    /// The query of a visual: semantic queries over the entities (tables) of the model.
    /// </summary>
    public class VisualContainersCommands
    {
        public List<Command> Commands { get; set; } = new List<Command>();
    }

    public class Command
    {
        public SemanticQueryDataShapeCommand SemanticQueryDataShapeCommand { get; set; }
    }

    public class SemanticQueryDataShapeCommand
    {
        public Query Query { get; set; }
    }

    public class Query
    {
        public List<From> From { get; set; } = new List<From>();
        public List<Select> Select { get; set; } = new List<Select>();
    }

    /// <summary>
    /// An entity of the query under its alias, e.g. Name "o", Entity "Orders".
    /// </summary>
    public class From
    {
        public string Name { get; set; }
        public string Entity { get; set; }
    }

    /// <summary>
    /// A selected column, measure or hierarchy level; Name is "Entity.Property".
    /// </summary>
    public class Select
    {
        public string Name { get; set; }
        public PropertySelect Column { get; set; }
        public PropertySelect Measure { get; set; }
        public HierarchyLevelSelect HierarchyLevel { get; set; }
    }

    public class PropertySelect
    {
        public SourceRefExpression Expression { get; set; }
        public string Property { get; set; }
    }

    public class SourceRefExpression
    {
        public SourceRef SourceRef { get; set; }
    }

    public class SourceRef
    {
        public string Source { get; set; }
    }

    public class HierarchyLevelSelect
    {
        public HierarchyExpression Expression { get; set; }
        public string Level { get; set; }
    }

    public class HierarchyExpression
    {
        public HierarchySelect Hierarchy { get; set; }
    }

    public class HierarchySelect
    {
        public SourceRefExpression Expression { get; set; }
        public string Hierarchy { get; set; }
    }
}
