using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services;
using CalreVik.Framework.DependencyInjection;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.ImportCsvModelService;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Import.Models.Import
{
    /// <summary>
    /// Model combiné dans le formulaire ImportCSV.
    /// </summary>
    public class ImportFileViewModel : CalreVikViewModelBase, IImportFilesViewModel,IParameterFileViewModel
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        public ImportFileViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
            // Both constructors apply the same defaults. The parameterless one lets MVC model
            // binding create the model.
            DefaultConstructor();
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public ImportFileViewModel()
        {
            // ColumnHeader's initializer runs before this, so both paths start with headers
            // expected.
            DefaultConstructor();

        }

        private void DefaultConstructor()
        {
            // Every list starts empty so the form can iterate them without null checks.
            MetadataTypes = new List<SelectListItem>();
            Languages = new List<SelectListItem>();
            Columns = new List<ImportFilesColumnsViewModel>();
            Separator = new List<SelectListItem>();
            AssociationElements = new List<ImportAssociationElementViewModel>();
            Fields = new List<SelectListItem>();
            // The default is a manual import. Callers set it to false otherwise.
            IsManualImport = true;
        }


        /// <summary>
        /// Identifiant du type de métadonnées sélectionné.
        /// </summary>
        public long? MetadataTypeId { get; set; }

        /// <summary>
        /// Id de la définition d'association
        /// </summary>
        public long? AssociationDefinitionId { get; set; }

        /// <summary>
        /// Label de la définition utilisée pour l'import CSV d'association
        /// </summary>
        public string AssociationDefinitionLabel { get; set; }

        /// <summary>
        /// Type d'import CSV
        /// </summary>
        public CsvImportTypeEnum CsvImportType { get; set; }

        /// <summary>
        /// Permet de savoir si c'est un import manuel
        /// </summary>
        public bool IsManualImport { get; set; }

        /// <summary>
        /// Liste des types de métadonnées.
        /// </summary>
        public List<SelectListItem> MetadataTypes { get; set; }

        /// <summary>
        /// Liste des langues.
        /// </summary>
        public List<SelectListItem> Languages { get; set; }

        /// <summary>
        /// Identifiant de la langue sélectionné.
        /// </summary>
        public long? LanguageId { get; set; }

        /// <summary>
        /// Fichiers Excel ou CSV sélectionné sur le poste.
        /// </summary>
        public IFormFile File { get; set; }

        /// <summary>
        /// Nom du fichier
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// chemin temporaire du fichier charger sur la page 
        /// </summary>
        public string PathFileTemp { get; set; }

        /// <summary>
        /// Liste déroulante des séparateurs
        /// </summary>
        public List<SelectListItem> Separator { get; set; }

        /// <summary>
        /// Le séparateur choisi par l'utilisateurs.
        /// </summary>
        public string SeparatorSelected { get; set; }
        
        /// <summary>
        /// Le séparateur personnalisé.
        /// </summary>
        public string OtherSeparator { get; set; }

        /// <summary>
        /// Permet de savoir si toutes les sélection de l'import sont activer ou non
        /// </summary>
        public bool DisableAllElements { get; set; }

        /// <summary>
        /// Si on active ou pas le correspondance automatique des colonnes de l'import 
        /// </summary>
        public bool AutoMapping { get; set; }

        /// <summary>
        /// Message d'erreur lors de la sélection de la langue et type de métadonnée sur l'écran.
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Le label de la langue sélectionné.
        /// </summary>
        public string LabelLanguageSelected { get; set; }

        /// <summary>
        /// Le label du type de métadonnées sélectionné.
        /// </summary>
        public string LabelMetadataTypeSelected { get; set; }

        /// <summary>
        /// Les colonnes du fichier Excel ou CSV  sélectionné sur le poste.
        /// </summary>
        public List<ImportFilesColumnsViewModel> Columns { get; set; }

        /// <summary>
        /// Liste déroulante Label de fields.
        /// </summary>
        public List<SelectListItem> Fields { get; set; }

        /// <summary>
        /// Si on doit créer les metadonnees parents ou pas
        /// </summary>
        public bool CreateParentMetadataOption { get; set; }

        /// <summary>
        /// Le type de métadonneés parent/ancestor sélectionné.
        /// </summary>
        public string MetadataTypeAncestrySelected { get; set; }

        /// <summary>
        /// label du type de métadonneés parentsélectionné.
        /// </summary>
        public string MetadataTypeAncestryLabelSelected { get; set; }

        /// <summary>
        /// Liste des elements d'une association
        /// </summary>
        public List<ImportAssociationElementViewModel> AssociationElements { get; set; }

        /// <summary>
        /// Permet de fixer le choix d'import avec des entêtes, ou sans les entêtes.
        /// </summary>
        public bool ColumnHeader { get; set; } = true;
    }

    /// <summary>
    /// Modèle pour la sélection de la base de données.
    /// </summary>
    public class DatabaseIntermediaire
    {
        /// <summary>
        /// Id de la sélection.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Technology de la sélection.
        /// </summary>
        public string Technology { get; set; }

        /// <summary>
        /// Nom du serveur de la sélection.
        /// </summary>
        public string ServerName { get; set; }

        /// <summary>
        /// Nom de la sélection.
        /// </summary>
        public string Name { get; set; }
    }

    /// <summary>
    /// Model a utliser pour présenter de meme maniere un field ou un lien de metadonn
    /// </summary>
    public class FieldMissingModel
    {
        /// <summary>
        /// le field léger
        /// </summary>
        public Field Field { get; set; }

        /// <summary>
        /// complément dans certain cas specifique
        /// </summary>
        public string Complement { get; set; }

        /// <summary>
        /// Obtient le label.
        /// </summary>
        /// <returns>Label</returns>
        public string GetLabel()
        {
            // Field must not be null.
            string label = Field.GetLabel();
            // A null or empty complement gives the bare label. Otherwise it is appended in
            // parentheses, for example "Name (required)".
            if (!string.IsNullOrEmpty(Complement))
            {
                return label + " (" + Complement + ")";

            }
            return label;
        }
    }
}
