/*
 * Builds an API view of a metadata type whose size depends on a serialization mode. Load stores
 * the mode, always copies the id, internal name and label, and copies the remaining entity values
 * only in COMPLETE mode. During serialization, Newtonsoft.Json then asks each ShouldSerialize
 * method, and every one of them reads the same stored mode. Loading and serialization therefore
 * agree: in any other mode those properties are neither filled nor written. Load must run before
 * serialization, because the checks depend on the mode it sets.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.Front.BLL.Api;

namespace CalreVik.Front.UI.Areas.Api.Models.MetadataType
{
    /// <summary>
    /// Metadata type output whose detail level is set by the mode passed to Load.
    /// </summary>
    public class ApiMetadataTypeModel : ApiModelBase
    {
        /// <summary>
        /// Nullable, so in COMPLETE mode it can also be null when the entity has no category.
        /// </summary>
        public long? MetadataCategoryId { get; set; }

        public string? InternalDescription { get; set; }

        public string? Description { get; set; }

        public bool IsReferenceData { get; set; }

        public bool ShowInPortal { get; set; }

        public bool IsDataQuality { get; set; }

        public bool AllowComments { get; set; }

        public bool IsVisible { get; set; }

        public string? Color { get; set; }

        public string? StyleKey { get; set; }

        public string? PictureKey { get; set; }

        public bool ShowCreationUserInList { get; set; }

        public bool ShowCreationTimeInList { get; set; }

        public bool ShowUpdateUserInList { get; set; }

        public bool ShowUpdateTimeInList { get; set; }

        /// <summary>
        /// Newtonsoft.Json calls each ShouldSerializeX method by name convention, so every property
        /// below is left out unless the mode is Standard.
        /// </summary>
        public bool ShouldSerializeMetadataCategoryId()
        {
            // Reads the mode that Load stored in the base class; every check below repeats this
            // comparison, so adding a new optional property needs both a COMPLETE-only assignment
            // in Load and a matching ShouldSerialize method.
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeInternalDescription()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeDescription()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeIsReferenceData()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeIsDataQuality()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeShowInPortal()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeAllowComments()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeIsVisible()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeColor()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeStyleKey()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializePictureKey()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeShowCreationUserInList()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeShowCreationTimeInList()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeShowUpdateUserInList()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        public bool ShouldSerializeShowUpdateTimeInList()
        {
            return base.SerializePropertyModeEnum == ApiSerializePropertyModeEnum.COMPLETE;
        }

        /// <summary>
        /// Mode, Id, internal name and label are always set; the other properties are filled only
        /// in Standard mode, which matches the ShouldSerialize checks.
        /// </summary>
        public void Load(CalreVik.BLL.Core.Entities.Meta.MetadataType metadataType, ILanguage language, ApiSerializePropertyModeEnum serializePropertyMode, bool isDataQuality = false)
        {
            // Stored before anything else so the later ShouldSerialize calls see the same mode
            // that decides which properties are filled here.
            base.SerializePropertyModeEnum = serializePropertyMode;
            // Id is read with .Value, so an entity whose Id is null makes Load throw before any
            // property is filled.
            base.Id = metadataType.Id.Value;
            base.InternalName = metadataType.InternalName;
            // The label is resolved for the requested language; Description below is resolved the
            // same way.
            base.Label = metadataType.GetLabel(language);
            // In any other mode the properties below keep their defaults (null or false) and are
            // also skipped when serialized, so only the base-class values set above can reach the
            // output.
            if (serializePropertyMode == ApiSerializePropertyModeEnum.COMPLETE)
            {
                MetadataCategoryId = metadataType.MetadataCategoryId;
                InternalDescription = metadataType.InternalDescription;
                Description = metadataType.GetDescription(language);
                IsReferenceData = metadataType.IsReferenceData;
                // The output name differs from the entity name: ShowInPortal is fed from
                // ShowInPortalMenu.
                ShowInPortal = metadataType.ShowInPortalMenu;
                // IsDataQuality comes from the caller, not from the entity.
                IsDataQuality = isDataQuality;
                AllowComments = metadataType.AllowComments;
                IsVisible = metadataType.IsVisible;
                Color = metadataType.Color;
                StyleKey = metadataType.StyleKey;
                PictureKey = metadataType.PictureKey;
                ShowCreationUserInList = metadataType.ShowCreationUserInList;
                ShowCreationTimeInList = metadataType.ShowCreationTimeInList;
                ShowUpdateUserInList = metadataType.ShowUpdateUserInList;
                ShowUpdateTimeInList = metadataType.ShowUpdateTimeInList;
            }
        }
    }
}
