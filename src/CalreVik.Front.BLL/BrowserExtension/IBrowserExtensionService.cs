/*
 * Contract turning an image at a given path into a Base64 string.
 */
using CalreVik.Front.BLL.Enums;

namespace CalreVik.Front.BLL.BrowserExtension
{
    public interface IBrowserExtensionService
    {
        string GetBase64ForImage(string picturePath);
    }
}
