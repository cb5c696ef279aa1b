/*
 * Holds a translatable search synonym with its Values text and an Applied flag, tracks creation
 * and update stamps, and supports logical deletion. Translations are read under the
 * "Entities.Synonyms" group through the provider passed to the base class.
 */
using System;
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// A search synonym: the words of Values are searched together when Applied.
    /// </summary>
    [DebuggerDisplay("Synonym Id={Id}")]
    public class Synonym : ParameterElementBase, ILogicalDelete, ICreationTracking
    {
        public Synonym(IEntityTranslationProvider entityTranslationProvider) : base(entityTranslationProvider)
        {
        }

        public override string PrintableIdentifier => "Synonym:" + Id.SafeToString("null") + " with key '" + InternalName + "'";

        public override string TranslationGroupKey => "Entities.Synonyms";

        public string Values { get; set; }

        public bool Applied { get; set; }

        public DateTime? CreationTime { get; set; }

        public long? CreationUserId { get; set; }

        public DateTime? UpdateTime { get; set; }

        public long? UpdateUserId { get; set; }

        public DateTime? DeleteTime { get; set; }

        public long? DeleteUserId { get; set; }

        public bool DeleteAtNextSave { get; internal set; }

        /// <summary>
        /// True as soon as DeleteTime is set, including right after MarkForDeletion and before any
        /// save.
        /// </summary>
        public bool IsDeleted => DeleteTime != null;

        /// <summary>
        /// A repeated call returns early because DeleteAtNextSave is checked before IsDeleted,
        /// which MarkForDeletion itself makes true. A deletionId throws NotImplementedException,
        /// and an entity without Id throws InvalidOperationException.
        /// </summary>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            if (deletionId.HasValue)
                throw new NotImplementedException("The Synonym entity does not support deletions");
            if (DeleteAtNextSave)
                return;
            if (IsDeleted)
                throw new InvalidOperationException($"{nameof(Synonym)} with {nameof(Id)} {Id} : unable to delete an entity already deleted");
            if (IsNew)
                throw new InvalidOperationException($"{nameof(Synonym)} : unable to delete an entity with PK = null");
            // UTC time, with the user id stored as given, even when null.
            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            DeleteAtNextSave = true;
        }
    }
}
