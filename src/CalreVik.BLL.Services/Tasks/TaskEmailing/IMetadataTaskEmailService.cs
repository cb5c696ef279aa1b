/*
 * Declares sending task emails about a metadata instance at three points: after assignment, after
 * a state transition, and after deletion. Each method returns void, so callers get no send result
 * back.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Tasks;

namespace CalreVik.BLL.Services.Tasks.TaskEmailing;

public interface IMetadataTaskEmailService
{
    void SendMailAfterTaskAssignment(MetadataInstance metadata, Assignment assignment, string redirectUrl);

    void SendMailAfterTaskTransitionTriggered(MetadataInstance metadata, CalreVik.BLL.Core.Entities.Tasks.Task task,
        Assignment assignment, string currentTaskStateLabel, string metadataRedirectUrl);

    void SendMailAfterTaskDeleted(MetadataInstance metadata, CalreVik.BLL.Core.Entities.Tasks.Task task,
        Assignment assignment, string metadataRedirectUrl);
}
