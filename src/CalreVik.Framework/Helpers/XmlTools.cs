using System.Xml;

namespace CalreVik.Framework.Helpers
{
  public static class XmlTools
  {
    /// <summary>Creates an element named <paramref name="name"/> in <paramref name="document"/>, appends it to <paramref name="parent"/> and returns it.</summary>
    public static XmlNode AddChildNode(XmlDocument document, XmlNode parent, string name)
    {
      var node = document.CreateElement(name);
      parent.AppendChild(node);
      return node;
    }
  }
}
