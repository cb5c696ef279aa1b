/*
 * Create and edit form model for a domain group. LoadDomainGroup copies the id and the translated
 * name and description, and IsNew recognizes an unsaved group by its null Id.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainGroups
{
    public class DomainGroupActionViewModel : CalreVikViewModelBase, IParameterElementModel
    {
        public bool IsNew
        {
            get { return !Id.HasValue; }
        }


        public long? Id { get; set; }

        /// <summary>
        /// The name is required, and both the field label and the error message come from localized
        /// resources.
        /// </summary>
        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string? InternalName { get; set; }

        public string? InternalDescription { get; set; }

        public void LoadDomainGroup(DomainGroup domainGroup)
        {
            Id = domainGroup.Id;
            InternalName = domainGroup.GetLabel();
            InternalDescription = domainGroup.GetDescription();
        }
    }
}
