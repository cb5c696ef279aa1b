using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Models.Shared;
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Front.UI.Models.Shared.Metadata;
using CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;
using CalreVik.Framework.Consts;
using CalreVik.Framework.ExecutionMessages;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport
{
    /// <summary>
    /// Classe contenant un message décrivant le résultat de l'import d'un fichier de type CSV EXCEL.
    /// </summary>
    public class MetadataImportMessageModel : FileImportMessageModel
    {
        private readonly UriGenerator _uriGenerator;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        /// <summary>
        /// Information de la métadonnée fiche ajoutée ou modifié
        /// </summary>
        public MetadataSimpleViewWithLinkViewModel Metadata { get; set; }

        /// <summary>
        /// Liste des métadonnés en conflit si la métadonnée parent n'a pas pu étre créer ou modifier
        /// </summary>
        public List<MetadataSimpleViewWithLinkViewModel> ConflictingMetadata { get; set; }

        /// <summary>
        /// Constructeur pour une métadonnée
        /// </summary>
        public MetadataImportMessageModel(UriGenerator uriGenerator, IFieldValueEvaluator fieldValueEvaluator)
            : base()
        {
            // Both dependencies are kept for this message.
            _uriGenerator = uriGenerator;
            _fieldValueEvaluator = fieldValueEvaluator;
            // The conflict list starts empty so callers can add to it directly. Metadata stays
            // null until assigned.
            ConflictingMetadata = new List<MetadataSimpleViewWithLinkViewModel>();
        }
    }

    /// <summary>
    /// Model modelsant le résultat de l'import d'un fichier d'une métadonnée de type CSV/EXCEL.
    /// </summary>
    public class MetadataImportResultModel : ExecutionResultModelBase
    {
        /// <summary>
        /// Fichier importé
        /// </summary>
        public string ImportedFile { get; set; }

        /// <summary>
        /// Langue d'import
        /// </summary>
        public string TargetLanguage { get; set; }

        /// <summary>
        /// Type de métadonée.
        /// </summary>
        public string MetadataTypeLabel { get; set; }


        /// <summary>
        /// Constructeur principal
        /// </summary>
        public MetadataImportResultModel(MessageModelFactory messageModelFactory, Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor)
            : base(messageModelFactory, httpContextAccessor)
        {
        }

        /// <summary>
        /// Charge un message.
        /// </summary>
        /// <param name="status">Status d'éxécution.</param>
        /// <param name="messages">Messages de l'éxécution.</param>
        public void Load(string status, IMessageList messages)
        {
            // Status is assigned after InnerLoad, so the status passed in is the value that
            // remains.
            InnerLoad(messages);
            Status = status;
        }
    }
}
