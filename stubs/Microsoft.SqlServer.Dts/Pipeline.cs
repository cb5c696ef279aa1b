// Stand-in for the SSIS data flow (Microsoft.SqlServer.Dts.Pipeline.Wrapper): only the members the
// code calls. A data flow task's pipeline is read from its .dtsx XML: components with their custom
// properties and connections, and the paths between them.
using System.Collections;
using System.Xml.Linq;
using Microsoft.SqlServer.Dts.Runtime;
using static Microsoft.SqlServer.Dts.DtsxXml;

namespace Microsoft.SqlServer.Dts.Pipeline.Wrapper
{
    public interface IDTSObject100
    {
        string Name { get; }
        string Description { get; }
        string IdentificationString { get; }
    }

    public enum DTSObjectType
    {
        OT_UNSPECIFIED = 0,
        OT_PROPERTY = 4096,
        OT_RUNTIMECONNECTION = 8192
    }

    public interface IDTSComponentMetaData100 : IDTSObject100
    {
        string ComponentClassID { get; }
        IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }
        IDTSRuntimeConnectionCollection100 RuntimeConnectionCollection { get; }
    }

    public interface IDTSComponentMetaData130 : IDTSComponentMetaData100
    {
    }

    public interface IDTSCustomPropertyCollection100 : IEnumerable
    {
    }

    public interface IDTSCustomProperty100 : IDTSObject100
    {
        DTSObjectType ObjectType { get; }
        object Value { get; }
    }

    public interface IDTSRuntimeConnectionCollection100 : IEnumerable
    {
        int Count { get; }
        IDTSRuntimeConnection100 this[object index] { get; }
    }

    public interface IDTSRuntimeConnection100 : IDTSObject100
    {
        string ConnectionManagerID { get; }
    }

    public interface IDTSComponentMetaDataCollection100 : IEnumerable
    {
        int Count { get; }
    }

    public interface IDTSPathCollection100 : IEnumerable
    {
        int Count { get; }
    }

    public interface IDTSOutput100
    {
        IDTSComponentMetaData100 Component { get; }
    }

    public interface IDTSInput100
    {
        IDTSComponentMetaData100 Component { get; }
    }

    public interface IDTSPath100
    {
        string Name { get; }
        IDTSOutput100 StartPoint { get; }
        IDTSInput100 EndPoint { get; }
    }

    public class MainPipe
    {
        internal MainPipe(XElement pipeline, Package package)
        {
            var components = Children(Child(pipeline, "components"), "component").Select(e => new Component(e, package)).ToList();
            ComponentMetaDataCollection = new Collection<IDTSComponentMetaData100>(components);
            var paths = new List<IDTSPath100>();
            foreach (var element in Children(Child(pipeline, "paths"), "path"))
            {
                var start = components.FirstOrDefault(c => Attr(element, "startId")?.StartsWith(c.RefId + ".") == true);
                var end = components.FirstOrDefault(c => Attr(element, "endId")?.StartsWith(c.RefId + ".") == true);
                if (start != null && end != null)
                {
                    paths.Add(new Path(Attr(element, "name"), start, end));
                }
            }
            PathCollection = new Collection<IDTSPath100>(paths);
        }

        public IDTSComponentMetaDataCollection100 ComponentMetaDataCollection { get; }
        public IDTSPathCollection100 PathCollection { get; }

        private sealed class Collection<T> : IDTSComponentMetaDataCollection100, IDTSPathCollection100, IDTSCustomPropertyCollection100, IDTSRuntimeConnectionCollection100
        {
            private readonly List<T> _items;

            public Collection(IEnumerable<T> items)
            {
                _items = items.ToList();
            }

            public int Count => _items.Count;

            public IDTSRuntimeConnection100 this[object index] => (IDTSRuntimeConnection100)_items[Convert.ToInt32(index)];

            public IEnumerator GetEnumerator() => _items.GetEnumerator();
        }

        private sealed class Component : IDTSComponentMetaData130
        {
            public Component(XElement element, Package package)
            {
                RefId = Attr(element, "refId");
                Name = Attr(element, "name");
                Description = Attr(element, "description") ?? string.Empty;
                ComponentClassID = Attr(element, "componentClassID");
                IdentificationString = Name;
                CustomPropertyCollection = new Collection<IDTSCustomProperty100>(
                    Children(Child(element, "properties"), "property").Select(p => new CustomProperty(Attr(p, "name"), p.Value)));
                RuntimeConnectionCollection = new Collection<IDTSRuntimeConnection100>(
                    Children(Child(element, "connections"), "connection").Select(c => new RuntimeConnection(Attr(c, "name"),
                        package.ResolveConnectionManagerId(Attr(c, "connectionManagerID") ?? Attr(c, "connectionManagerRefId")))));
            }

            public string RefId { get; }
            public string Name { get; }
            public string Description { get; }
            public string IdentificationString { get; }
            public string ComponentClassID { get; }
            public IDTSCustomPropertyCollection100 CustomPropertyCollection { get; }
            public IDTSRuntimeConnectionCollection100 RuntimeConnectionCollection { get; }
        }

        private sealed class CustomProperty : IDTSCustomProperty100
        {
            public CustomProperty(string name, string value)
            {
                Name = name;
                Value = value;
            }

            public string Name { get; }
            /// <summary>
            /// Always empty in this stub; in SSIS a custom property carries the description its
            /// component gives it.
            /// </summary>
            public string Description => string.Empty;
            public string IdentificationString => Name;
            public DTSObjectType ObjectType => DTSObjectType.OT_PROPERTY;
            public object Value { get; }
        }

        private sealed class RuntimeConnection : IDTSRuntimeConnection100
        {
            public RuntimeConnection(string name, string connectionManagerId)
            {
                Name = name;
                ConnectionManagerID = connectionManagerId;
            }

            public string Name { get; }
            public string Description => string.Empty;
            public string IdentificationString => Name;
            public string ConnectionManagerID { get; }
        }

        private sealed class Path : IDTSPath100, IDTSOutput100, IDTSInput100
        {
            private readonly IDTSComponentMetaData100 _start;
            private readonly IDTSComponentMetaData100 _end;

            public Path(string name, IDTSComponentMetaData100 start, IDTSComponentMetaData100 end)
            {
                Name = name;
                _start = start;
                _end = end;
            }

            public string Name { get; }
            /// <summary>
            /// Here StartPoint is the path object itself, and EndPoint is a new wrapper on each
            /// read; in SSIS both are the components' own output and input objects.
            /// </summary>
            public IDTSOutput100 StartPoint => this;
            public IDTSInput100 EndPoint => new EndPointOf(_end);
            IDTSComponentMetaData100 IDTSOutput100.Component => _start;
            IDTSComponentMetaData100 IDTSInput100.Component => _end;
        }

        private sealed class EndPointOf(IDTSComponentMetaData100 component) : IDTSInput100
        {
            public IDTSComponentMetaData100 Component { get; } = component;
        }
    }
}
