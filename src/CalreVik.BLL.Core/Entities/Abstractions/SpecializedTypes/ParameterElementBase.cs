using Autofac;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes
{
    /// <summary>
    /// Base class for parameter elements
    /// </summary>
    public abstract class ParameterElementBase : IParameterElement, IIdentifiable, IValidatable, ITranslatableEntity, IHaveDisplayOrder, IWithInternalFields
    {
        private static readonly ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Used when the provider is injected; the parameterless constructor leaves it null, and it
        /// is resolved on the first label lookup.
        /// </summary>
        protected ParameterElementBase(IEntityTranslationProvider entityTranslationProvider)
        {
            EntityTranslationProvider = entityTranslationProvider;
        }

        protected ParameterElementBase()
        {
        }

        /// <summary>
        ///  Interface that provides Database records to the repository
        /// </summary>
        protected IEntityTranslationProvider EntityTranslationProvider;

        /// <summary>
        ///  Indicator to know if object is new 
        /// </summary>
        public bool IsNew => !Id.HasValue;

        /// <summary>
        ///  Identifier of an object
        /// </summary>
        public long? Id { get; set; }

        ///  Printed identifier of an object
        public abstract string PrintableIdentifier { get; }

        /// <summary>
        /// Internal (and therefore not translatable) name of the element
        /// </summary>
        public string InternalName { get; protected set; }

        /// <summary>
        /// Internal (and therefore not translatable) description of the element
        /// </summary>
        public string InternalDescription { get; protected set; }

        /// <summary>
        /// (Not used yet) Order that an element should have in a list compared to others
        /// </summary>
        public int? DisplayOrder { get; set; }

        /// <summary>
        /// Key to use when looking for the translation object for this element by the translation provider
        /// </summary>
        public abstract string TranslationGroupKey { get; }

        /// <summary>
        /// This will use the ITranslationService to obtain the label that is defined for the this element in the current language
        /// This method is not mockable so very impractical to use in unit tests. To avoid bloating the BLL code, it has 
        /// been decided that all of the unit tests for the BLL (except those that are in NeedAutofac) will mock over this function
        /// </summary>
        /// <returns>The translated label</returns>
        public virtual string GetLabel()
        {
            // Any failure returns a fixed error text instead of throwing, so callers always get a
            // string; the exception is only logged as a warning.
            try
            {
                if (this.EntityTranslationProvider == null)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("On runtime resolve of EntityTranslationProvider for " + this.GetType().FullName);
                    }

                    // Resolved once from the global container and then kept on this instance for
                    // later calls.
                    this.EntityTranslationProvider = DependencyLocator.Container.Resolve<IEntityTranslationProvider>();
                }

                // InternalName is passed along with the entity for the lookup.
                return this.EntityTranslationProvider.GetLabel(this, this.InternalName);
            }
            catch (Exception exc)
            {
                Logger.Warn(exc, "Unable to resolve translation for " + this.PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        /// <summary>
        /// This will use the ITranslationService to obtain the label that is defined for the this element in the specified language
        /// This method is not mockable so very impractical to use in unit tests. To avoid bloating the BLL code, it has 
        /// been decided that all of the unit tests for the BLL (except those that are in NeedAutofac) will mock over this function
        /// </summary>
        /// <param name="language">Language for which to retrieve label</param>
        /// <returns>The translated label</returns>
        public virtual string GetLabel(ILanguage language = null)
        {
            // Same as GetLabel() but for a given language; null leaves the language choice to the
            // provider.
            try
            {
                if (this.EntityTranslationProvider == null)
                {
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("On runtime resolve of EntityTranslationProvider for " + this.GetType().FullName);
                    }

                    this.EntityTranslationProvider = DependencyLocator.Container.Resolve<IEntityTranslationProvider>();
                }

                return this.EntityTranslationProvider.GetLabel(this, this.InternalName, language);
            }
            catch (Exception exc)
            {
                Logger.Warn(exc, "Unable to resolve translation for " + this.PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        /// <summary>
        /// This will use the ITranslationService to obtain the label that is defined for the this element in the specified language
        /// and for the Description column Name used on Language translation table
        /// </summary>
        /// <param name="language">Language for which to retrieve translation</param>
        /// <returns>The translated label is found. Empty string if not found</returns>
        public virtual string GetDescription(ILanguage language = null)
        {
            // The empty-string fallback means a missing description gives "", while a provider
            // failure still gives the error text.
            return GetEntityTranslationLabel(TranslationLabelTypes.Description, string.Empty, language);
        }

        /// <summary>
        /// Method allowing easy access to EntityTranslationProvider instance
        /// </summary>
        /// <param name="translationLabelTypes">Typeof label to get from translation provider</param>
        /// <param name="fallbackValue">default value if nothing is found</param>
        /// <param name="language">language looked up for</param>
        /// <returns>The translated label is found. Empty string if not found</returns>
        protected string GetEntityTranslationLabel(TranslationLabelTypes translationLabelTypes, string fallbackValue = "", ILanguage language = null)
        {
            try
            {
                if (this.EntityTranslationProvider == null)
                {
                    // Unlike the GetLabel overloads, this lazy resolve is not logged.
                    this.EntityTranslationProvider = DependencyLocator.Container.Resolve<IEntityTranslationProvider>();
                }

                return this.EntityTranslationProvider.GetLabel(this, translationLabelTypes, fallbackValue, language);
            }
            catch (Exception exc)
            {
                Logger.Warn(exc, "Unable to resolve translation for " + this.PrintableIdentifier);
                return "Internal error while resolving translation";
            }
        }

        /// <summary>
        ///  Indicator of the validity of an object based on if the Validate function finds any errors or not
        /// </summary>
        /// <returns></returns>
        public virtual bool IsValid()
        {
            // A throwaway factory is enough because only the presence of an error matters; Any()
            // stops at the first one.
            IEntityModelErrorFactory modelAnomalyFactory = new SimpleEntityModelErrorFactory();

            return !this.Validate(modelAnomalyFactory).Any();
        }

        /// <summary>
        /// Method that validates the entity and adds entries to the IEntityModelErrorFactory typed as the level of severity
        /// found in the entity's implementation
        /// </summary>
        ///  <param name="modelAnomalyFactory">IEntityModelErrorFactory</param>
        /// <returns>IEntityModelError</returns>
        public virtual IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            // Iterator, so the null check runs at enumeration. An override that does not call base
            // drops the InternalName rule.
            if (modelAnomalyFactory == null)
            {
                throw new NullReferenceException(nameof(modelAnomalyFactory));
            }

            if (string.IsNullOrWhiteSpace(InternalName))
            {
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredValue,
                    nameof(InternalName));
            }
        }

        /// <summary>
        /// Method that checks if the internal name matches the string to verify
        /// </summary>
        /// <param name="elementName"> String to compare with the internal name of the parameter</param>
        /// <returns> boolean that is true if the internal name is the same as the one specified in parameter, false otherwise </returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public virtual bool Is(string elementName)
        {
            // Ordinal, case-insensitive: "Draft" matches "DRAFT", and two nulls are equal.
            return string.Equals(this.InternalName, elementName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Assigns Internal Name and Internal Description
        /// In case of already persisted entity, the names won't be changed unless it was already null
        /// </summary>
        /// <param name="internalName">String to be used as internal name</param>
        /// <param name="internalDescription">String to be used as internal Description</param>
        public virtual void SetInternalFields(string internalName, string internalDescription = null)
        {
            // Whitespace-only names are rejected as well as null.
            if (string.IsNullOrWhiteSpace(internalName))
            {
                throw new ArgumentNullException(nameof(internalName));
            }

            // Only a warning; the assignment below still takes place.
            if (!this.IsNew && this.InternalName != null)
            {
                Logger.Warn("Attempt to update InternalName or Description of already existing entity " + this.PrintableIdentifier);
            }

            // Trimmed, then capped at 500 characters; a 600-character name keeps its first 500.
            this.InternalName = internalName
                .SafeTrim()
                .SafeSubstring(500);

            // A null description keeps the current value; any other value replaces it, capped at
            // 1000 characters.
            if (internalDescription != null)
            {
                this.InternalDescription = internalDescription
                    .SafeTrim()
                    .SafeSubstring(1000);
            }
        }
    }
}
