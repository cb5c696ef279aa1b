/*
 * Carries an export status, plus the saved export record and its id when one exists.
 */
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.Framework.Export;

namespace CalreVik.BLL.Services.Export.Result
{
    public class ExportResult
    {
        public long? ExportFileId { get; set; }
        public ExportFile? Export { get; set; }

        public ExportResultEnum Result { get; set; }
    }
}
