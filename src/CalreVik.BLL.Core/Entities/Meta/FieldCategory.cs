using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Framework.Helpers;
using NLog;
using System;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Meta
{
    /// <summary>
    /// Field category.
    /// </summary>
    [DebuggerDisplay("{PrintableIdentifier}")]
    public class FieldCategory : ParameterElementBase, ILogicalDelete, ICreationTracking
    {
        /// <summary>
        /// The logger.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Caching possible result for test method <see cref="IsInternalCategory" />.
        /// </summary>
        private bool? _isInternalCategory;

        /// <summary>
        /// Gets a value indicating whether [user deletable].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [user deletable]; otherwise, <c>false</c>.
        /// </value>
        public bool UserDeletable { get; set; } = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldCategory"/> class.
        /// </summary>
        /// <param name="entityTranslationProvider">The entity translation provider.</param>
        public FieldCategory(IEntityTranslationProvider entityTranslationProvider)
           : base(entityTranslationProvider)
        {
        }

        /// <summary>
        /// Gets the printable identifier.
        /// </summary>
        /// <value>
        /// An identifier used to identify <see cref="IIdentifiable"/> elements in console outputs for sample.
        /// </value>
        public override string PrintableIdentifier
        {
            get
            {
                return "FieldCategory:" + Id.SafeToString("null") + " with key '" + InternalName + "'";
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [user updatable].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [user updatable]; otherwise, <c>false</c>.
        /// </value>
        public bool UserUpdatable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is visible].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is visible]; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets the picture key.
        /// </summary>
        /// <value>
        /// The picture key.
        /// </value>
        public string PictureKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="FieldCategory"/> is gather.
        /// </summary>
        /// <value>
        ///   <c>true</c> if gather; otherwise, <c>false</c>.
        /// </value>
        public bool Gather { get; set; }

        /// <summary>
        /// Gets the time of the creation.
        /// </summary>
        /// <value>
        /// The time of the last element created creation.
        /// </value>
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Gets the identifier of the user who created this instance.
        /// </summary>
        /// <value>
        /// The identifier of the user who created this instance.
        /// </value>
        public long? CreationUserId { get; set; }

        /// <summary>
        /// Gets the deletion time.
        /// </summary>
        /// <value>
        /// The deletion time of the element.
        /// </value>
        public DateTime? DeleteTime { get; set; }

        /// <summary>
        /// Gets the user delete id.
        /// </summary>
        /// <value>
        /// The identifier of the user who deleted this instance.
        /// </value>
        public long? DeleteUserId { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is referecing internal operations.
        /// </summary>
        public bool IsInternalCategory
        {
            get
            {
                if (!_isInternalCategory.HasValue)
                {
                    // Cached on first read; a later InternalName change is ignored. Comparison is
                    // case-sensitive.
                    _isInternalCategory = InternalName == "Internal";
                }

                return _isInternalCategory.Value;
            }
        }

        /// <summary>
        /// Gets the translation key identifier prefix used to get a translation.
        /// </summary>
        /// <value>
        /// The translation key.
        /// </value>
        public override string TranslationGroupKey { get { return "Entities.FieldCategories"; } }

        /// <summary>
        /// Gets a value indicating whether [delete at next save].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [delete at next save]; otherwise, <c>false</c>.
        /// </value>
        public bool DeleteAtNextSave { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is deleted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is deleted; otherwise, <c>false</c>.
        /// </value>
        public bool IsDeleted
        {
            get
            {
                // Deletion state derives from the timestamp alone, so DeleteAtNextSave can be true
                // together with IsDeleted before the save.
                return DeleteTime != null;
            }
        }

        /// <summary>
        /// Markup a element for deletion when allowed
        /// </summary>
        /// <returns></returns>
        public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
        {
            // Grouped deletions are refused for categories, as for fields.
            if (deletionId != null)
            {
                throw new NotImplementedException("The FieldCategory entity does not support deletions");
            }

            // Repeated marking is a no-op and does not throw.
            if (DeleteAtNextSave)
            {
                return;
            }

            // Unlike Field, there is no UserDeletable check here even though the flag exists.
            if (IsDeleted)
            {
                throw new InvalidOperationException("FieldCategory with Id " + Id + " : unable to delete an entity already deleted");
            }

            // A new category has no stored row to soft-delete.
            if (IsNew)
            {
                throw new InvalidOperationException("FieldCategory : unable to delete an entity with PK = null");
            }

            // The timestamp set here also makes IsDeleted true immediately.
            DeleteTime = DateTime.UtcNow;
            DeleteUserId = deleteUserId;
            DeleteAtNextSave = true;
        }
    }
}
