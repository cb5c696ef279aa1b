/*
 * Holds the outcome of a domain save or delete: name, id, status, a metadata status, and the users
 * given the default right.
 */
using CalreVik.BLL.Services.Meta.MetadataInstances;

namespace CalreVik.BLL.Services.Security.DomainManagement;

public class DomainManagementResult
{
    public string DomainName { get; set; }
    public long? DomainId { get; set; }

    public MetadataInstanceResultEnum MetadataOperationResultEnum { get; set; }
    public DomainManagementResultEnum DomainManagementResultEnum { get; set; }
    public List<long> UserWithDefaultRight { get; set; }
}
