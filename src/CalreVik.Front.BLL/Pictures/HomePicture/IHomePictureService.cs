/*
 * Contract picking a random picture, listing all of them and giving their root directory.
 */
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Front.BLL.Pictures.HomePicture;

public interface IHomePictureService
{
    string GetRandomPicture();
    IEnumerable<string> GetAll();

    IDiskDirectory GetRootPictureDirectory();
}
