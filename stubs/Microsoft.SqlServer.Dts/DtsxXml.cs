// Stand-in for the SSIS runtime (Microsoft.SqlServer.Dts): reads attributes of the package XML
// (.dtsx) by local name, whatever prefix the file gives them.
using System.Xml.Linq;

namespace Microsoft.SqlServer.Dts
{
    internal static class DtsxXml
    {
        public static string Attr(XElement element, string localName)
            => element?.Attributes().FirstOrDefault(a => a.Name.LocalName == localName)?.Value;

        public static IEnumerable<XElement> Children(XElement element, string localName)
            => element?.Elements().Where(e => e.Name.LocalName == localName) ?? Enumerable.Empty<XElement>();

        public static XElement Child(XElement element, string localName) => Children(element, localName).FirstOrDefault();
    }
}
