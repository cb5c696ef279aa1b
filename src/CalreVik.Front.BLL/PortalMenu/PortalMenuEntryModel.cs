/*
 * Builds one node of the portal menu tree, identified by its entry type and element id, with
 * JsonProperty marking the members written by Newtonsoft.Json. A node is constructed with an empty
 * Children list and then filled by one of the Load overloads. From a metadata type it takes only
 * the label and display order. From a metadata instance it takes a tag-free shortened label, its
 * parent's entry id and a link whose breadcrumb depends on the parent's type.
 */
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.Front.BLL.Enums;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Front.BLL.PortalMenu
{
    using CalreVik.BLL.Core.Entities.Meta;
    using CalreVik.Framework.Helpers;
    using CalreVik.Front.BLL.MVC.Navigation;

    public class PortalMenuEntryModel
    {
        public PortalMenuEntryModel(long elementId, PortalMenuEntryTypeEnum menuEntryType)
        {
            this.ElementId = elementId;
            this.PortalMenuEntryType = menuEntryType;
            Children = new List<PortalMenuEntryModel> { };
        }

        [JsonProperty]
        public long ElementId { get; set; }

        /// <summary>
        /// Joins type name and id, so type MetadataType with id 12 gives "MetadataType-12", and
        /// entries of different types that share an element id still get different strings.
        /// </summary>
        public string PortalMenuEntryId
        {
            get
            {
                return $"{PortalMenuEntryType.ToString()}-{ElementId}";
            }
        }

        [JsonProperty]
        public PortalMenuEntryTypeEnum PortalMenuEntryType { get; set; }

        [JsonProperty]
        public bool IsFirstMetadataLevel { get; set; }

        [JsonProperty]
        public string IconPath { get; set; }

        [JsonProperty]
        public string Label { get; set; }

        [JsonProperty]
        public long? PortalDisplayOrder { get; set; }

        [JsonProperty]
        public string Link { get; set; }

        public bool IsAddCardMenu
        {
            get
            {
                return PortalMenuEntryType == PortalMenuEntryTypeEnum.NewCard;
            }
        }

        public bool IsMessageMenu
        {
            get
            {
                return PortalMenuEntryType == PortalMenuEntryTypeEnum.NoMetadataMessage;
            }
        }

        [JsonProperty]
        public List<PortalMenuEntryModel> Children { get; }

        [JsonProperty]
        public string ParentPortalMenuEntryId { get; set; }

        /// <summary>
        /// True once at least one child has been added to Children.
        /// </summary>
        [JsonProperty]
        public bool HaveData
        {
            get
            { 
                return Children.Any();
            }
        }

        [JsonProperty]
        public bool HaveEditionRight { get; set; }

        public void Load(MetadataType metadataType)
        {
            Label = metadataType.GetLabel();
            long? displayOrder = metadataType.PortalDisplayOrder;
            PortalDisplayOrder = displayOrder; 
        }

        /// <summary>
        /// The parent must be non-null because its id and type are read, and ElementId from the
        /// constructor is used in the link.
        /// </summary>
        public void Load(MetadataInstance metadataInstance, UriGenerator uriGenerator, PortalMenuEntryModel parent, ITagTransformationManager tagTransformationManager)
        {
            var labelTransformed = tagTransformationManager.ToClientValue(metadataInstance.GetMainLabel(),
                DataUsageEnum.RemoveTag);

            // Tags are stripped from the main label before the text is cut to 35 characters.
            Label = labelTransformed.SafeCutAndEllipsis(35, true);
            ParentPortalMenuEntryId = parent.PortalMenuEntryId;
            // An instance directly under a metadata-type entry counts as first level.
            IsFirstMetadataLevel = parent.PortalMenuEntryType == PortalMenuEntryTypeEnum.MetadataType;
            // The breadcrumb is this id alone at first level, otherwise this id then the parent's,
            // so element 7 under instance 3 gives "7-3".
            Link = uriGenerator.GetUriByAction(
                "RelatedMetadata",
                "PortalMetadata",
                new { area = "Portal", metadataId = this.ElementId, breadcrumb = IsFirstMetadataLevel? $"{this.ElementId}" : $"{this.ElementId}-{parent.ElementId}" }
            );
        }
    }
}
