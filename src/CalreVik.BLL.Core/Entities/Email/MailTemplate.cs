/*
 * Holds a mail template found by TemplateKey: a title, a body, an optional HTML flag and an
 * optional default sender. Validate enumerates anomalies through a supplied factory, requiring a
 * non-blank key, title and body, and a well-formed sender when one is set. IsValid runs it with a
 * SimpleEntityModelErrorFactory and reports whether no anomaly came out. IsNew rests on Id alone,
 * while PrintableIdentifier adds the key to the Id.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using CalreVik.Framework.Net.Tools;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Email
{
    [DebuggerDisplay(@"MailTemplate Id={Id}")]
    public class MailTemplate : IIdentifiable, IValidatable, IMailTemplateContent
    {
        #region >> Methods 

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
        /// Identifie l'entitée de manière compréhensible par un humain (typiquement, email ou autre informations spécifiques),
        /// EN ANGLAIS et sans redondance du nom de l'entité, 
        /// par exemple "1000200" (sans préposition ni "Entity", ni "Stocké en BD"
        /// </summary>
        public string PrintableIdentifier => $"MailTemplate:{NullableTools.SafeToString(Id)} with key '{TemplateKey}'";

        #endregion >> Methods

        #region >> Fields

        /// <summary>
        /// L'identifiant interne CalreVik du template de mail dans la base de données
        /// </summary>
        public long? Id { get; set; }

        /// <summary>
        /// Clé utilisée par les développeurs pour trouver le template de mail à utiliser
        /// </summary>
        public string TemplateKey { get; set; }

        /// <summary>
        /// Description interne du template de mail
        /// </summary>
        public string? InternalDescription { get; set; }
        /// <summary>
        /// Indique si l'utilisateur peut modifier ce mail template
        /// </summary>
        public bool UserUpdatable { get; set; }
        /// <summary>
        /// Renvoie le titre du message
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Renvoie le corps du message
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Définition du caractère HTML du message
        /// </summary>
        public bool? IsHtml { get; set; }


        /// <summary>
        /// L'expéditeur par défaut du message (format RFC 5322)
        /// </summary>
        public string? DefaultSender { get; set; }

        #endregion >> Fields

        #region >> Methods

        /// <summary>
        /// Effectue la validation de l'entité courante
        /// et renvoie les erreurs de validation
        /// </summary>
        /// <param name="modelAnomalyFactory">Factory a utiliser pour retourner les anomalies</param>
        /// <returns>Liste des erreurs détectées lors de la validation</returns>
        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Validate is an iterator, so a null factory throws only once the result is
            // enumerated, not when Validate is called.
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }
            // IsNullOrWhiteSpace treats null, empty and blank text alike, so a key of three spaces
            // still yields EmptyField.
            if (string.IsNullOrWhiteSpace(TemplateKey))
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.EmptyField, nameof(TemplateKey));
            }
            // Each check runs on its own. A template missing all three texts yields three errors:
            // key first, then title, then body.
            if (string.IsNullOrWhiteSpace(Title))
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.EmptyField, nameof(Title));
            }
            if (string.IsNullOrWhiteSpace(Body))
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.EmptyField, nameof(Body));
            }
            // A null sender is allowed and skips the address check. Any other value must pass
            // EmailAddressTools.IsValidMailAddress, or it is reported as
            // SecurityConstraintInvalidEmailAddress.
            if (DefaultSender != null && !EmailAddressTools.IsValidMailAddress(DefaultSender))
            {
                // InternalDescription, UserUpdatable and IsHtml are not checked at all.
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.SecurityConstraintInvalidEmailAddress, nameof(DefaultSender));
            }
        }

        /// <summary>
        /// Indique si l'entité est valide
        /// </summary>
        public bool IsValid()
        {
            // A fresh factory is built on each call. Any stops after the first anomaly, so a blank
            // TemplateKey alone decides the result.
            IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
            return !this.Validate(factory).Any();
        }
        #endregion >> Methods
    }
}
