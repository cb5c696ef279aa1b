/*
 * Holds a menu type with an internal name, a description and an optional root display order. The
 * internal fields can change only through SetInternalFields, which trims and shortens them.
 * Validation requires a non-blank InternalName, so a new MenuType fails IsValid until
 * SetInternalFields has run.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.Features
{
    [DebuggerDisplay("MenuType Id={Id}")]
    public class MenuType : IIdentifiable, IValidatable, IWithInternalFields
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public bool IsNew => !Id.HasValue;
        public string PrintableIdentifier => $"MenuType:{Id.SafeToString()} with key '{InternalName}'";
        public long? Id { get; set; }
        /// <summary>
        /// The private setter makes SetInternalFields the only way to change the key, so its
        /// trimming and length limit always apply.
        /// </summary>
        public string InternalName { get; private set; }
        public string InternalDescription { get; private set; }

        /// <summary>
        /// Used for ordering menus from the root in the main Layout
        /// </summary>
        public int? DisplayOrder { get; set; }

        public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // The null check sits in an iterator, so it throws only when the errors are
            // enumerated.
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory));

            // A null, empty or whitespace-only name gives a MissingProperty error.
            if (string.IsNullOrWhiteSpace(this.InternalName))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingProperty, nameof(this.InternalName), null);
        }

        public bool IsValid()
        {
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();
            // Enumerates Validate with a local factory, so the result is true exactly when
            // InternalName is not blank.
            return !this.Validate(modelAnomalyFactory).Any();
        }

        public void SetInternalFields(string internalName, string internalDescription = null)
        {
            // Whitespace-only names are rejected too, even though the exception type names only
            // null.
            if (string.IsNullOrWhiteSpace(internalName)) throw new ArgumentNullException(nameof(internalName));
            // For a stored entity that already has a name, the change still goes through and is
            // only logged as a warning.
            if (!this.IsNew && this.InternalName != null)
            {
                Logger.Warn($"Attempt to update InternalName or Description of already existing entity {this.PrintableIdentifier}");
            }
            // The name is trimmed, then passed to SafeSubstring with 500, and the description
            // below with 1000.
            this.InternalName = internalName.SafeTrim().SafeSubstring(500);
            // A null description keeps the current one, while an empty string replaces it.
            if (internalDescription != null)
                this.InternalDescription = internalDescription.SafeTrim().SafeSubstring(1000);
        }
    }
}
