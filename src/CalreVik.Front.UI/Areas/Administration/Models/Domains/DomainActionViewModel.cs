/*
 * Carries a domain's editable values between the administration forms and the Domain entity.
 * LoadDomain copies an existing domain into the model, and a null Id marks a domain that has no
 * stored Id yet.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Administration.Models.Domains
{
	public class DomainActionViewModel : CalreVikViewModelBase, IParameterElementModel
    {
        public DomainActionViewModel(
          IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
        }

        /// <summary>
        /// This parameterless constructor lets MVC model binding build the instance from a posted
        /// form without the HTTP context accessor.
        /// </summary>
        public DomainActionViewModel()
		{ }

        public long? Id { get; set; }

        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }

        public bool UserDeletable { get; set; }

        public bool IsCommon { get; set; }

        /// <summary>
        /// This is true only while Id is null. Any Id at all, even 0, makes it false.
        /// </summary>
        public bool IsNew { get { return Id.HasValue == false; } }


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
