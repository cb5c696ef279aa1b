/*
 * Picture service adding current and default logo lookup, path saving and destination paths.
 */
namespace CalreVik.Front.BLL.Pictures.LogoPicture;

public interface ILogoPictureService : IPictureBase
{
    string GetActualLogo();
    string GetDefaultLogo();
    void SaveLogoPath(string path);
    string GetLogoDestinationPath(string pictureName);
}
