// Stand-in for the SSIS Execute SQL task (Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask): only the
// members the code calls, read from the task's SqlTaskData element in the .dtsx XML.
using System.Collections;
using System.Xml.Linq;
using static Microsoft.SqlServer.Dts.DtsxXml;

namespace Microsoft.SqlServer.Dts.Tasks.ExecuteSQLTask
{
    public interface IDTSParameterBinding
    {
        object ParameterName { get; }
        string DtsVariableName { get; }
    }

    public interface IDTSParameterBindings : IEnumerable
    {
        int Count { get; }
    }

    public class ExecuteSQLTask
    {
        internal ExecuteSQLTask(XElement sqlTaskData)
        {
            Connection = Attr(sqlTaskData, "Connection") ?? string.Empty;
            SqlStatementSource = Attr(sqlTaskData, "SqlStatementSource") ?? string.Empty;
            ParameterBindings = new Bindings(Children(sqlTaskData, "ParameterBinding")
                .Select(b => new Binding(Attr(b, "ParameterName"), Attr(b, "DtsVariableName"))).ToList());
        }

        /// <summary>
        /// Connection and SqlStatementSource are read-only in this stub, filled once from the
        /// SqlTaskData attributes with an empty string when an attribute is absent; in SSIS both
        /// properties can also be set.
        /// </summary>
        public string Connection { get; }
        public string SqlStatementSource { get; }
        public IDTSParameterBindings ParameterBindings { get; }

        private sealed class Binding(string parameterName, string dtsVariableName) : IDTSParameterBinding
        {
            public object ParameterName { get; } = parameterName;
            public string DtsVariableName { get; } = dtsVariableName;
        }

        private sealed class Bindings(List<Binding> items) : IDTSParameterBindings
        {
            public int Count => items.Count;
            public IEnumerator GetEnumerator() => items.GetEnumerator();
        }
    }
}
