/*
 * Contract turning one MVC hyperlink element into a link string.
 */
using CalreVik.BLL.Core.Entities.Features;

namespace CalreVik.Front.BLL.MVC.Navigation;
public interface IMVCLinkHelper
{
    string GetLink(IMVCHyperlinkElement linkElement);
}
