/*
 * Contract holding a task state's label and key as strings.
 */
namespace CalreVik.Front.BLL.Pictures.TaskStatePicture;

public interface ITaskStatePictureViewModel
{
    string TaskStateLabel { get; set; }
    string TaskStateKey { get; set; }
}
