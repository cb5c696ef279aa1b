using Autofac;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.Contracts.Constants.Globalization;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Features
{
    /// <summary>
    /// A menu entry in a tree; the parent is resolved through the service container on each access
    /// rather than held.
    /// </summary>
    [DebuggerDisplay("Menu Id={Id}")]
    public class Menu : ParameterElementBase, IMenuItem, IMVCHyperlinkElement
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public Menu(IEntityTranslationProvider entityTranslationProvider) : base(entityTranslationProvider)
        {
        }

        public override string PrintableIdentifier => $"Menu:{Id.SafeToString()}";

        /// <summary>
        /// Is a 'Location' or 'Menu'
        /// </summary>
        public long MenuTypeId { get; set; }

        /// <summary>
        /// Parent menu in hierarchy
        /// </summary>
        public long? ParentMenuId { get; set; }

        /// <summary>
        /// Controller related parameters
        /// </summary>
        public string Area { get; set; }

        /// <summary>
        /// Controller related parameters
        /// </summary>
        public string Controller { get; set; }

        /// <summary>
        /// Controller related parameters
        /// </summary>
        public string Action { get; set; }

        /// <summary>
        /// Controller related parameters
        /// </summary>
        public string? Parameters { get; set; }

        /// <summary>
        /// Limit data access to a sub-category of files by metadata types/categories
        /// </summary>
        public IEnumerable<ApplicationFeatureMenu> RequiredApplicationFeatures { get; internal set; }

        /// <summary>
        /// Limit data access to a sub-category of files by metadata types/categories
        /// </summary>
        public IEnumerable<MetadataTypeMenu>? RelatedMetadataTypeIds { get;  set; }

        /// <summary>
        /// Menu picture
        /// Used for search purpose only
        /// </summary>
        public string PictureKey { get; set; }
        
        /// <summary>
        /// Does this menu is clickable ? If it is false, the menu will be rendered as a title
        /// </summary>
        public bool Clickable { get; set; }

        /// <summary>
        /// Area and Parameters are optional; only Controller and Action make a link.
        /// </summary>
        public bool HasUrlDefined => !string.IsNullOrWhiteSpace(Controller) && !string.IsNullOrWhiteSpace(Action);

        public List<Menu> Children { get; set; }

        /// <summary>
        /// Parent of this menu. "null" if Parent is null
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Menu? Parent => this.ParentMenuId.HasValue ? DependencyLocator.Container.Resolve<IMenuService>().GetById(this.ParentMenuId.Value, false, false) : null;

        /// <summary>
        /// Level in the menu hierarchy
        /// </summary>
        public int? Level
        {
            get
            {
                // Roots are level 0; each ancestor adds one by walking up through Parent, so a
                // loop in the parent ids never ends.
                if (!this.ParentMenuId.HasValue) return 0;
                return this.Parent.Level + 1;
            }
        }

        public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
        {
            if (modelAnomalyFactory == null) throw new NullReferenceException(nameof(modelAnomalyFactory));

            if (string.IsNullOrWhiteSpace(this.InternalDescription))
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingProperty, nameof(InternalDescription), null);

            // A non-clickable entry needs no URL because it is rendered as a title.
            if (Clickable && !HasUrlDefined)
                yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.BusinessLogicError, nameof(HasUrlDefined), "A menu entry marked as clickable must have a related URL");
        }

        /// <summary>
        /// Menu translation group to retrieve label. Default Entities.Menu
        /// </summary>
        public override string TranslationGroupKey => "Entities.Menu";

        /// <summary>
        /// Return internal label
        /// </summary>
        /// <param name="language">Ignored language</param>
        /// <returns>Internal label</returns>
        public override string GetDescription(ILanguage language = null)
        {
            // Language is ignored, so the description is never translated, unlike the label.
            return this.InternalDescription;
        }


        /// <summary>
        /// Get the full hierarchy label of the menu (parent/parent/... + this.description)
        /// </summary>
        /// <returns>Full hierarchy label</returns>
        public string GetFullHierarchyLabel()
        {
            // Built recursively from the root: for a root "Admin" with child "Users" the result is
            // "Admin/Users". Each level resolves its parent through the container.
            string parentPath = string.Empty;
            if(this.ParentMenuId.HasValue)
            {
                parentPath = $"{Parent.GetFullHierarchyLabel()}/";
            }

            string fullLabel = $"{parentPath}{this.GetLabel()}";

            return fullLabel;
        }
    }
}
