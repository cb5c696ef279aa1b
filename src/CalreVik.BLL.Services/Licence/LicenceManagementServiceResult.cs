/*
 * Outcome of adding or removing a licence key: status, key id, module id.
 */
namespace CalreVik.BLL.Services.Licence
{
    public class LicenceManagementServiceResult
    {
        public long LicenceId { get; set; }
        public LicenceManagementServiceResultEnum ResultEnum { get; set; }
        public long? ModuleId { get; set; }
    }
}
