/*
 * Represents a business domain on top of ParameterElementBase, adding common and user-deletable
 * flags, creation tracking and logical deletion. Deletion is only marked here: MarkForDeletion
 * stamps DeleteTime and DeleteUserId and raises DeleteAtNextSave. From that moment IsDeleted
 * reports true, even before any save. The creation and deletion fields have internal setters, so
 * only code in the same assembly can fill them.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Domains
{
    /// <summary>
    /// Domaine dans CalreVik, correspond aux domaines métiers
    /// définissant le périmètre fonctionnel de l'outil.
    /// </summary>
    [DebuggerDisplay(@"Domain Id={Id}")]
    public class Domain : ParameterElementBase, ILogicalDelete, IDomain, ICreationTracking
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Combines the Id with the InternalName inherited from the base class.
        /// </summary>
        public override string PrintableIdentifier => $"Domain:{NullableTools.SafeToString(Id)} with key '{InternalName}'";

        #region >> Constructors 

        public Domain(IEntityTranslationProvider entityTranslationProvider) : base(entityTranslationProvider)
        {
        }

        #endregion >> Constructors 

        #region >> Properties 

        /// <summary>
        /// Indique si le domaine est commun ou non
        /// </summary>
        public bool IsCommon { get; set; }

        /// <summary>
        /// Indique si l'utilisateur peut supprimer le domaine (c'est-à-dire, déplacer les TechnologyFields
        /// actuellement associés vers un autre Domain). 
        /// Les packages GenericGrid et IndicatorDictionary permettent de supprimer les domaines
        /// </summary>
        public bool UserDeletable { get; set; }

        /// <summary>
        /// Date de création éventuelle (peut être non renseignée)
        /// </summary>
        public DateTime? CreationTime { get; internal set; }

        /// <summary>
        /// Id de l'utilisateur qui a crée l'entité, dans la table User (CalreVikUser), ou null
        /// si l'utilisateur n'est pas connu, par exemple dans le cas d'une import 
        /// </summary>
        public long? CreationUserId { get; internal set; }

        /// <summary>
        /// Date de marquage de la suppression de l'entité.
        /// </summary>
        public DateTime? DeleteTime { get; internal set; }

        /// <summary>
        /// Id de l'utilisateur qui a supprimé l'élément.
        /// </summary>
        public long? DeleteUserId { get; internal set; }

        public override string TranslationGroupKey => "Entities.Domains"; 

        #endregion

        #region >> ILogicalDelete implementation

        /// <summary>
        /// Raised by MarkForDeletion. It also serves as the guard that turns a repeated mark into a
        /// no-op.
        /// </summary>
        public bool DeleteAtNextSave { get; internal set; }

        public bool IsDeleted => DeleteTime != null;

        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            // Any deletionId is refused before the state checks run, whatever the entity's state.
            if (deletionId.HasValue)
                throw new NotImplementedException($"The Domain entity does not support deletions");

            // This early return must come before the IsDeleted check. The first mark already sets
            // DeleteTime, so without it a second call would throw instead of keeping the original
            // time and user.
            if (DeleteAtNextSave)
                return;

            if (IsDeleted)
                throw new InvalidOperationException($"{nameof(Domain)} with {nameof(Id)} {Id} : unable to delete an entity already deleted");
            // An entity that was never saved has no key to mark, so it is refused.
            if (this.IsNew)
                throw new InvalidOperationException($"{nameof(Domain)} : unable to delete an entity with PK = null");

            // The time is taken in UTC. deleteUserId may be null when the caller passes none.
            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            DeleteAtNextSave = true;
        }

        #endregion
    }
}
