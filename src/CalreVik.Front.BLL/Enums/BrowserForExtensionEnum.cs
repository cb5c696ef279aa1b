/*
 * Lists the browsers handled for the extension: Chrome and Edge.
 */
namespace CalreVik.Front.BLL.Enums
{
    public enum BrowserForExtensionEnum
    {
        Chrome,
        Edge
    }
}
