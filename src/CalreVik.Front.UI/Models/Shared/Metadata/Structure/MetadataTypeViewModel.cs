/*
 * Form model for creating or editing a metadata type, with localized validation: the name is
 * required, the description allows at most 1000 characters and the abbreviation at most 5. Load
 * copies a MetadataType entity's settings and, when its category is loaded, wraps that category in
 * a MetadataCategoryViewModel. MetadataCategories is created empty by the constructor, and Load
 * does not fill it.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Front.BLL.MVC.ModelBinders;
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Models.Shared.Metadata.Structure
{
    public class MetadataTypeViewModel : IParameterElementModel
    {
        public MetadataTypeViewModel()
        {
            MetadataCategories = new List<MetadataCategoryViewModel>();
        }

        public long? Id { get; set; }

        [LocalizedDisplayName("Generic.Labels", "namePlaceHolder")]
        [LocalizedRequired("Generic.Errors", "FieldMandatory")]
        public string InternalName { get; set; }

        /// <summary>
        /// During model binding, NormalizedStringModelBinder processes the posted value before the
        /// length check runs.
        /// </summary>
        [LocalizedStringLength(1000, "Generic.Errors", "InvalidMaxLength")]
        [ModelBinder(typeof(NormalizedStringModelBinder))]
        public string InternalDescription { get; set; }

        [LocalizedStringLength(5, "Generic.Errors", "InvalidMaxLength")]
        public string Abbreviation { get; set; }

        public long MetadataCategoryId { get; set; }

        public long? PortalMenuAssociationLinkTypeId { get; set; }

        /// <summary>
        /// Load does not set ActivateDataQuality, so it keeps whatever value it already has.
        /// </summary>
        public bool ActivateDataQuality { get; set; }

        public bool ShowInPortal { get; set; }

        public bool AllowComments { get; set; }

        public bool IsVisible { get; set; }

        public bool ShowCreationUserInList { get; set; }

        public bool ShowCreationTimeInList { get; set; }

        public bool ShowUpdateUserInList { get; set; }

        public bool ShowUpdateTimeInList { get; set; }

        public bool IsReferenceData { get; set; }

        public bool EnableRanking { get; set; }
        public bool DetectedByBrowserExtension { get; set; }
        public bool UsedForDataMarketplace { get; set; }
        public bool UsedForAiSearch { get; set; }

        /// <summary>
        /// A model without an Id stands for a metadata type that is still to be created.
        /// </summary>
        public bool IsNew
        {
            get { return !Id.HasValue; }
        }

        /// <summary>
        /// MetadataCategories is separate from the single MetadataCategory below. Load sets only
        /// the latter.
        /// </summary>
        public List<MetadataCategoryViewModel> MetadataCategories { get; set; }
        public MetadataCategoryViewModel MetadataCategory { get; set; }

        public void Load(MetadataType metadataType)
        {
            // Id and MetadataCategoryId are read with .Value, so the entity must have both.
            // InternalName receives the label from GetLabel, not a raw internal name.
            Id = metadataType.Id.Value;
            InternalName = metadataType.GetLabel();
            InternalDescription = metadataType.GetDescription();
            Abbreviation = metadataType.GetAbbreviation();
            MetadataCategoryId = metadataType.MetadataCategoryId.Value;
            PortalMenuAssociationLinkTypeId = metadataType.PortalMenuAssociationLinkTypeId;
            AllowComments = metadataType.AllowComments;
            // The entity's ShowInPortalMenu flag maps to ShowInPortal.
            ShowInPortal = metadataType.ShowInPortalMenu;
            IsVisible = metadataType.IsVisible;
            ShowCreationUserInList = metadataType.ShowCreationUserInList;
            ShowCreationTimeInList = metadataType.ShowCreationTimeInList;
            ShowUpdateUserInList = metadataType.ShowUpdateUserInList;
            ShowUpdateTimeInList = metadataType.ShowUpdateTimeInList;
            IsReferenceData = metadataType.IsReferenceData;
            EnableRanking = metadataType.EnableRanking;
            DetectedByBrowserExtension = metadataType.DetectedByBrowserExtension;
            UsedForDataMarketplace = metadataType.UsedForDataMarketplace;
            UsedForAiSearch = metadataType.UsedForAiSearch;

            var metadataCategory = metadataType.MetadataCategory;

            // Without a loaded category, MetadataCategory keeps its previous value, though
            // MetadataCategoryId has already been set from the entity.
            if (metadataCategory != null)
            {
                var metadataCategoryViewModel = new MetadataCategoryViewModel();
                metadataCategoryViewModel.Load(metadataCategory);
                MetadataCategory = metadataCategoryViewModel;
            }


        }
    }


}
