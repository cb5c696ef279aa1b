// Stand-in for the SSIS runtime (Microsoft.SqlServer.Dts.Runtime): only the members the code
// calls. Application.LoadPackage reads the package from its .dtsx XML: connection managers,
// variables and the tree of executables (sequences, loops, data flow and Execute SQL tasks).
using System.Collections;
using System.Xml.Linq;
using Microsoft.SqlServer.Dts.Pipeline.Wrapper;
using static Microsoft.SqlServer.Dts.DtsxXml;

namespace Microsoft.SqlServer.Dts.Runtime
{
    public interface IDTSEvents
    {
    }

    public enum DTSPipelineComponentType
    {
        Transform = 0,
        DestinationAdapter = 1,
        SourceAdapter = 2,
        View = 3,
        Destination = DestinationAdapter,
        Source = SourceAdapter
    }

    public class DTSReadOnlyCollectionBase : IEnumerable
    {
        protected readonly List<object> Items = new List<object>();

        public int Count => Items.Count;

        public IEnumerator GetEnumerator() => Items.GetEnumerator();
    }

    public class PipelineComponentInfo
    {
        public string ID { get; set; }
        public string Name { get; set; }
        public string CreationName { get; set; }
        public DTSPipelineComponentType ComponentType { get; set; }
    }

    /// <summary>
    /// The data flow components installed with SQL Server that the code classifies. A package
    /// names its component by class id: the component's name since SQL Server 2016
    /// ("Microsoft.OLEDBSource"), a GUID before; each id gets an entry. Creation names are those
    /// of SQL Server 2012/2014.
    /// </summary>
    public class PipelineComponentInfos : DTSReadOnlyCollectionBase
    {
        /// <summary>
        /// A fixed list of a few built-in components; SSIS enumerates every data flow component
        /// installed on the machine, so any other class id finds no entry here.
        /// </summary>
        internal PipelineComponentInfos()
        {
            Add("OLE DB Source", DTSPipelineComponentType.SourceAdapter, "DTSAdapter.OLEDBSource.3",
                "Microsoft.OLEDBSource", "{B1E5F848-DF04-4E9B-83EA-1D7D9FAFEF4C}", "{D1AA3237-CE07-40F9-AA7D-DB75A2552BAC}");
            Add("OLE DB Destination", DTSPipelineComponentType.DestinationAdapter, "DTSAdapter.OLEDBDestination.3",
                "Microsoft.OLEDBDestination", "{FF6D802E-67E2-439D-9CBC-695EB22CDA4A}", "{63F60893-F24D-421A-A481-86C53A0ADBA8}");
            Add("SQL Server Destination", DTSPipelineComponentType.DestinationAdapter, "DTSAdapter.SQLServerDestination.3", "Microsoft.SQLServerDestination");
            Add("Excel Source", DTSPipelineComponentType.SourceAdapter, "DTSAdapter.ExcelSource.2", "Microsoft.ExcelSource");
            Add("Excel Destination", DTSPipelineComponentType.DestinationAdapter, "DTSAdapter.ExcelDestination.2", "Microsoft.ExcelDestination");
            Add("Flat File Source", DTSPipelineComponentType.SourceAdapter, "DTSAdapter.FlatFileSource.2", "Microsoft.FlatFileSource");
            Add("Flat File Destination", DTSPipelineComponentType.DestinationAdapter, "DTSAdapter.FlatFileDestination.2", "Microsoft.FlatFileDestination");
            Add("Raw File Source", DTSPipelineComponentType.SourceAdapter, "DTSAdapter.RawSource.2", "Microsoft.RawSource");
            Add("Raw File Destination", DTSPipelineComponentType.DestinationAdapter, "DTSAdapter.RawDestination.2", "Microsoft.RawDestination");
            Add("Derived Column", DTSPipelineComponentType.Transform, "DTSTransform.DerivedColumn.3",
                "Microsoft.DerivedColumn", "{692A88CF-7641-45B7-8E01-7BEE602D40EE}");
            Add("Row Count", DTSPipelineComponentType.Transform, "DTSTransform.RowCount.3",
                "Microsoft.RowCount", "{F6EFD0CD-58AF-4FEA-A90E-79E409B06BE1}");
            Add("Script Component", DTSPipelineComponentType.Transform, "Microsoft.ManagedComponentHost",
                "Microsoft.ManagedComponentHost", "{8DC69D45-2AD5-40C6-AAEC-25722F92D6FC}");
        }

        private void Add(string name, DTSPipelineComponentType type, string creationName, params string[] ids)
        {
            foreach (var id in ids)
            {
                Items.Add(new PipelineComponentInfo { ID = id, Name = name, CreationName = creationName, ComponentType = type });
            }
        }
    }

    public class Application
    {
        public PipelineComponentInfos PipelineComponentInfos { get; } = new PipelineComponentInfos();

        public Package LoadPackage(string fileName, IDTSEvents events)
        {
            // The events argument is ignored; SSIS reports load warnings and errors through it
            // when it is not null.
            return new Package(XDocument.Load(fileName).Root);
        }
    }

    public abstract class DtsContainer
    {
        internal DtsContainer(XElement element)
        {
            ID = Attr(element, "DTSID");
            Name = Attr(element, "ObjectName");
            Description = Attr(element, "Description") ?? string.Empty;
            CreationName = Attr(element, "CreationName") ?? Attr(element, "ExecutableType");
        }

        public string ID { get; }
        public string Name { get; }
        public string Description { get; }
        public string CreationName { get; }
    }

    public abstract class EventsProvider : DtsContainer
    {
        internal EventsProvider(XElement element) : base(element)
        {
        }
    }

    public interface IDTSSequence
    {
        Executables Executables { get; }
    }

    public class Executables : IEnumerable<DtsContainer>
    {
        private readonly List<DtsContainer> _items = new List<DtsContainer>();

        internal Executables(XElement owner, Package package)
        {
            foreach (var element in Children(Child(owner, "Executables"), "Executable"))
            {
                var type = Attr(element, "ExecutableType") ?? string.Empty;
                switch (type.ToUpperInvariant())
                {
                    case "STOCK:SEQUENCE":
                        _items.Add(new Sequence(element, package));
                        break;
                    case "STOCK:FORLOOP":
                        _items.Add(new ForLoop(element, package));
                        break;
                    case "STOCK:FOREACHLOOP":
                        _items.Add(new ForEachLoop(element, package));
                        break;
                    default:
                        _items.Add(new TaskHost(element, type, package));
                        break;
                }
            }
        }

        public IEnumerator<DtsContainer> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Sequence : EventsProvider, IDTSSequence
    {
        internal Sequence(XElement element, Package package) : base(element)
        {
            Executables = new Executables(element, package);
        }

        public Executables Executables { get; }
    }

    public class ForLoop : EventsProvider, IDTSSequence
    {
        internal ForLoop(XElement element, Package package) : base(element)
        {
            Executables = new Executables(element, package);
        }

        public Executables Executables { get; }
    }

    public class ForEachLoop : EventsProvider, IDTSSequence
    {
        internal ForEachLoop(XElement element, Package package) : base(element)
        {
            Executables = new Executables(element, package);
        }

        public Executables Executables { get; }
    }

    public class TaskHost : EventsProvider
    {
        internal TaskHost(XElement element, string executableType, Package package) : base(element)
        {
            var objectData = Child(element, "ObjectData");
            if (executableType.Contains("Pipeline", StringComparison.OrdinalIgnoreCase))
            {
                InnerObject = new MainPipe(Child(objectData, "pipeline"), package);
            }
            else if (executableType.Contains("ExecuteSQLTask", StringComparison.OrdinalIgnoreCase))
            {
                InnerObject = new Tasks.ExecuteSQLTask.ExecuteSQLTask(Child(objectData, "SqlTaskData"));
            }
            else
            {
                // Other tasks get a bare object as InnerObject here, where SSIS gives the task's
                // own object, such as a script or file system task.
                InnerObject = new object();
            }
        }

        public object InnerObject { get; }
    }

    public class ConnectionManager
    {
        internal ConnectionManager(XElement element)
        {
            ID = Attr(element, "DTSID");
            Name = Attr(element, "ObjectName");
            Description = Attr(element, "Description") ?? string.Empty;
            CreationName = Attr(element, "CreationName");
            RefId = Attr(element, "refId");
            ConnectionString = Attr(Child(Child(element, "ObjectData"), "ConnectionManager"), "ConnectionString") ?? string.Empty;
        }

        internal string RefId { get; }
        public string ID { get; }
        public string Name { get; }
        public string Description { get; }
        public string CreationName { get; }
        public string ConnectionString { get; }
    }

    public class Connections : IEnumerable<ConnectionManager>
    {
        private readonly List<ConnectionManager> _items;

        internal Connections(IEnumerable<ConnectionManager> items)
        {
            _items = items.ToList();
        }

        public int Count => _items.Count;

        public IEnumerator<ConnectionManager> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Variable
    {
        internal Variable(XElement element)
        {
            Name = Attr(element, "ObjectName");
            Namespace = Attr(element, "Namespace");
            // The value is always the element's text, or an empty string when the element is
            // missing; SSIS types a variable's Value by its DataType, so an Int32 variable gives
            // an int there.
            Value = Child(element, "VariableValue")?.Value ?? string.Empty;
        }

        public string Name { get; }
        public string Namespace { get; }
        public string QualifiedName => Namespace + "::" + Name;
        public object Value { get; }
    }

    public class Variables : IEnumerable<Variable>
    {
        private readonly List<Variable> _items;

        internal Variables(IEnumerable<Variable> items)
        {
            _items = items.ToList();
        }

        public int Count => _items.Count;

        public IEnumerator<Variable> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Package : EventsProvider, IDTSSequence
    {
        internal Package(XElement root) : base(root)
        {
            Connections = new Connections(Children(Child(root, "ConnectionManagers"), "ConnectionManager").Select(e => new ConnectionManager(e)));
            // Only the variables written in the package XML are listed; in SSIS the collection
            // also holds the System namespace variables, such as System::PackageName.
            Variables = new Variables(Children(Child(root, "Variables"), "Variable").Select(e => new Variable(e)));
            Executables = new Executables(root, this);
        }

        public Connections Connections { get; }
        public Variables Variables { get; }
        public Executables Executables { get; }

        /// <summary>
        /// A component names its connection manager by reference ("Package.ConnectionManagers[X]")
        /// or by id; project connection managers carry ":external" after their id.
        /// </summary>
        internal string ResolveConnectionManagerId(string reference)
        {
            if (string.IsNullOrEmpty(reference))
            {
                return reference;
            }
            var manager = Connections.FirstOrDefault(c => c.RefId == reference || "Package.ConnectionManagers[" + c.Name + "]" == reference);
            if (manager != null)
            {
                return manager.ID;
            }
            return reference.EndsWith(":external", StringComparison.Ordinal) ? reference.Substring(0, reference.Length - ":external".Length) : reference;
        }
    }
}
