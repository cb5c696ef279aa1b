/*
 * Carries one message from a metadata file import. It extends the shared file import message model
 * with a linked view of a metadata item and a list of linked views of conflicting metadata. It
 * also keeps a URI generator and a field value evaluator that are supplied when it is built.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Utilities.Enums;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.MetadataService.Import;
using CalreVik.BLL.Services.Modelling.Metadata.Result;
using CalreVik.Front.BLL.MVC.Extensions;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Areas.Administration.Models.Language;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Framework.ExecutionMessages;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport
{
    public class MetadataImportMessageModel : FileImportMessageModel
    {
        private readonly UriGenerator _uriGenerator;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        public MetadataImportMessageModel(UriGenerator uriGenerator,
            IFieldValueEvaluator fieldValueEvaluator)
        {
            _uriGenerator = uriGenerator;
            _fieldValueEvaluator = fieldValueEvaluator;
            // The conflict list is created empty here, so it is never null after construction and
            // callers can add to it directly.
            ConflictingMetadata = new List<MetadataSimpleViewWithLinkViewModel>();
        }

        public MetadataSimpleViewWithLinkViewModel Metadata { get; set; }

        public List<MetadataSimpleViewWithLinkViewModel> ConflictingMetadata { get; set; }
    }
}
