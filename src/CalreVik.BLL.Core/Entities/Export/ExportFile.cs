/*
 * Describes one export request: what is exported and from where, for which domains and search
 * text, under which file name, language and creator, and in which client-side state. Language is
 * not stored; each read resolves it from LanguageId through the injected language service.
 * Validate requires only LanguageId and CreationUserId. IsNew and PrintableIdentifier rest on Id
 * alone.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Export;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Export
{
    /// <summary>
    /// Fichier d'export
    /// </summary>
    [DebuggerDisplay("{PrintableIdentifier}")]
    public class ExportFile : IIdentifiable
    {
        /// <summary>
        /// Used only by the Language property, so that each read can resolve the current
        /// LanguageId.
        /// </summary>
        private readonly ILanguageService _languageService;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="languageService"></param>
        public ExportFile(ILanguageService languageService)
        {
            // Only the service is set here. The ids start unset, and DomainIds stays null until
            // assigned.
            _languageService = languageService;
        }

        #region >> Fields

        /// <summary>
        /// Id de l'entité dans la BD. Aucune entité en cours ne doit avoir un Id null.
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Type d'export 
        /// </summary>
        public ExportTypeEnum ExportType { get; set; }

        /// <summary>
        /// Information supplémentaire pour représenter le contexte de l'export
        /// </summary>
        public string ExportContextKey { get; set; }

        /// <summary>
        /// Type de filtre (Standard, Explore, Multi domains)
        /// </summary>
        public string FilterTypeKey { get; set; }

        /// <summary>
        /// Level or Domain (to define export template)
        /// </summary>
        public string ExportEntityKey { get; set; }

        /// <summary>
        /// Id of the metadata instance, filtered strategic information or filtered tactical information who cause export
        /// </summary>
        public long? OriginEntityId { get; set; }

        /// <summary>
        /// List of all domains id use to get strategic information or tactical information
        /// </summary>
        public List<long> DomainIds { get; set; }

        /// <summary>
        /// Critère de recherche
        /// </summary>
        public string SearchContent { get; set; }

        /// <summary>
        /// Non de fichier 
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Id de la langue 
        /// </summary>
        public long? LanguageId { get; set; }

        /// <summary>
        /// Langue 
        /// </summary>
        public Language? Language
        {
            get
            {
                // With no LanguageId the service is never called, and Language is null.
                if (LanguageId == null)
                {
                    return null;
                }

                // Each read queries the service again, so changing LanguageId changes Language on
                // the next read.
                return _languageService.GetById(LanguageId.Value);
            }
        }

        /// <summary>
        /// Id de l'utilisateur
        /// </summary>
        public long? CreationUserId { get; set; }

        /// <summary>
        /// Date de création de l'export
        /// </summary>
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Correspond à l'état client de l'export
        /// </summary>
        public ExportStateEnum ExportState { get; set; }
        #endregion >> Fields

        #region >> Methods

        /// <summary>
        /// Effectue la validation de l'entité courante
        /// et renvoie les erreurs de validation
        /// </summary>
        /// <param name="modelAnomalyFactory">Factory a utiliser pour retourner les anomalies</param>
        /// <returns>Liste des erreurs detectées lors de la validation</returns>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Validate is an iterator, so a null factory throws only when the result is first
            // enumerated, not at the call.
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }
            // Only the language and the creator are required. ExportType, the file name, the keys
            // and DomainIds are not checked here.
            if (LanguageId == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredField, nameof(LanguageId));
            }
            // This check is independent of the language check: missing both ids yields two
            // RequiredField errors, LanguageId first.
            if (CreationUserId == null)
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredField, nameof(CreationUserId));
            }
        }
        /// <summary>
        /// Renvoi vrai si l'objet est neuf et n'a jamais été sauvegardé
        /// </summary>
        /// <remarks>
        /// N'est pas exactement le contraire de <see cref="IDatabaseStoredEntity.ObjectState"/> == PersistableObjectsEnum.New,
        /// car un objet créé depuis la base de données a un <see cref="IDatabaseStoredEntity.ObjectState"/> 
        /// de <see cref="PersistableObjectsEnum.New"/>, mais il n'est pas neuf car peut déjà avoir un PK
        /// permettant de l'identifier
        /// </remarks>
        public bool IsNew => Id == null;

        /// <summary>
        /// Identifie l'entité de manière compréhensible par un humain (typiquement, email ou autre informations spécifiques),
        /// EN ANGLAIS et sans redondance du nom de l'entité, 
        /// par exemple "1000200" (sans préposition ni "Entity", ni "Stocké en BD"
        /// </summary>
        public string PrintableIdentifier
        {
            get
            {
                // Built from the Id alone, so every unsaved export has the same identifier.
                return $"ExportFile:" + $"{NullableTools.SafeToString(Id)}";
            }
        }
        #endregion >> Methods
    }
}
