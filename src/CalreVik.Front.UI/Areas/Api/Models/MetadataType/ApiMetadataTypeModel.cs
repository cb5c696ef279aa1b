/*
 * Maps a MetadataType entity to an API model whose JSON content is chosen by a serialize mode.
 * Load stores the mode and always fills the base id, internal name and label, and only in Complete
 * mode copies the description, category, display and list settings. Each of the fifteen properties
 * declared here has a ShouldSerialize method that Newtonsoft.Json calls, and every one of them
 * returns true only in Complete mode, so other modes leave all of these properties out of the
 * output.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Front.BLL.Api;
using CalreVik.Front.UI.Areas.Api.Models.Field;
using Newtonsoft.Json;

namespace CalreVik.Front.UI.Areas.Api.Models.MetadataType
{
	public class ApiMetadataTypeModel : ApiModelBase
	{
		public long? MetadataCategoryId { get; set; }
		public string InternalDescription { get; set; }
		public string Description { get; set; }
		public bool IsReferenceData { get; set; }
		public bool ShowInPortal { get; set; }
		public bool IsDataQuality { get; set; }

		public bool AllowComments { get; set; }

		public bool IsVisible { get; set; }

		public string Color { get; set; }

		public string StyleKey { get; set; }

		public string PictureKey { get; set; }

		public bool ShowCreationUserInList { get; set; }

		public bool ShowCreationTimeInList { get; set; }

		public bool ShowUpdateUserInList { get; set; }

		public bool ShowUpdateTimeInList { get; set; }

		/// <summary>
		/// Load fills these values only in Complete mode, so hiding them in other modes keeps
		/// unfilled default false and null values out of the JSON.
		/// </summary>
		public bool ShouldSerializeMetadataCategoryId() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeInternalDescription() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeDescription() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeIsReferenceData() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeIsDataQuality() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeShowInPortal() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeAllowComments() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeIsVisible() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeColor() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeStyleKey() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializePictureKey() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeShowCreationUserInList() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeShowCreationTimeInList() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeShowUpdateUserInList() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		public bool ShouldSerializeShowUpdateTimeInList() => SerializePropertyModeEnum == ApiSerializePropertyModeEnum.Complete;

		// Constructors
		public ApiMetadataTypeModel() : base()
		{
		}

		// Methods
		public void Load(CalreVik.BLL.Core.Entities.Meta.MetadataType metadataType, ILanguage language, ApiSerializePropertyModeEnum serializePropertyMode, bool isDataQuality = false)
		{
			// Stored first so that the ShouldSerialize checks match the data filled below.
			SerializePropertyModeEnum = serializePropertyMode;

			// Id.Value requires the entity to have an id; a null id throws
			// InvalidOperationException.
			Id = metadataType.Id.Value;
			InternalName = metadataType.InternalName;
			Label = metadataType.GetLabel(language);

			// In any other mode, the model carries only the id, internal name and label set above.
			if (serializePropertyMode == ApiSerializePropertyModeEnum.Complete)
			{
				MetadataCategoryId = metadataType.MetadataCategoryId;
				InternalDescription = metadataType.InternalDescription;
				Description = metadataType.GetDescription(language);
				IsReferenceData = metadataType.IsReferenceData;
				// The entity's ShowInPortalMenu is exposed under the shorter ShowInPortal name.
				ShowInPortal = metadataType.ShowInPortalMenu;
				// Taken from the caller's argument, which defaults to false, not from the entity,
				// so it reflects only what the caller passes.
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
