/*
 * Holds the outcome of a domain group operation: the group's name, its id when known, and a
 * status.
 */
namespace CalreVik.BLL.Services.Security.DomainGroupManagement;

public class DomainGroupManagementResult
{
    public string DomainGroupName { get; set; }
    public long? DomainGroupId { get; set; }
    public DomainGroupManagementResultEnum DomainGroupManagementResultEnum { get; set; }
}
