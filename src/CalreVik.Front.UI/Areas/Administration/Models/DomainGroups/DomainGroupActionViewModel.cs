/*
 * Backs the create and edit form for a domain group: an optional id, a required localized name and
 * a description. IsNew is true while no id is set. After LoadDomainGroup copies a group that has
 * an id, the model counts as an edit.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Administration.Models.DomainGroups
{
    public class DomainGroupActionViewModel : CalreVikViewModelBase, IParameterElementModel
    {
        public DomainGroupActionViewModel(IHttpContextAccessor httpContextAccessor)
            : base(httpContextAccessor)
        {
        }

        public DomainGroupActionViewModel()
        {
        }

        public long? Id { get; set; }

        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string InternalName { get; set; }

        public string InternalDescription { get; set; }

        public bool IsNew => !Id.HasValue;

        public void LoadDomainGroup(DomainGroup domainGroup)
        {
            // The id is copied as it is, so loading a group without an id keeps IsNew true.
            Id = domainGroup.Id;
            InternalName = domainGroup.GetLabel();
            InternalDescription = domainGroup.GetDescription();
        }
    }
}
