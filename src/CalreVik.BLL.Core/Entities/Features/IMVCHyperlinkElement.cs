/*
 * Settable area, controller, action and parameters for a link, with flags for clickability and
 * whether a url is defined.
 */
namespace CalreVik.BLL.Core.Entities.Features
{
    public interface IMVCHyperlinkElement
    {
        string Area { get; set; }

        string Controller { get; set; }

        string Action { get; set; }

        bool Clickable { get; set; }

        bool HasUrlDefined { get; }

        string Parameters { get; set; }
    }
}
