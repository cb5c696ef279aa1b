/*
 * Create and edit form model for a domain. LoadDomain copies the id, the translated name and
 * description, and the deletable and common flags. IsNew is true while Id is null.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
    public class DomainActionViewModel : CalreVikViewModelBase, IParameterElementModel
    {
        public bool IsNew
        {
            get { return !Id.HasValue; }
        }

        public long? Id { get; set; }

        /// <summary>
        /// The name is required, and both the label and the error message come from localized
        /// resources.
        /// </summary>
        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string? InternalName { get; set; }

        public string? InternalDescription { get; set; }

        public bool UserDeletable { get; set; }

        /// <summary>
        /// Copied from the entity's IsCommon flag rather than derived here.
        /// </summary>
        public bool IsCommon { get; set; }

        public void LoadDomain(Domain domain)
        {
            Id = domain.Id;
            InternalName = domain.GetLabel();
            InternalDescription = domain.GetDescription();
            UserDeletable = domain.UserDeletable;
            IsCommon = domain.IsCommon;
        }
    }
}
