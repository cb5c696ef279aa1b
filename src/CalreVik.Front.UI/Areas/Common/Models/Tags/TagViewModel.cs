/*
 * Flattens a Tag entity into view data. Load copies the identity, display and audit fields,
 * resolves the label and description through the entity, and builds a link to the tag's page with
 * UriGenerator. Load never sets RequirePortalRefresh or DisplayDeleteIcon, so they stay false
 * unless the caller sets them.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Tags;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Framework.Extensions;
using System;


namespace CalreVik.Front.UI.Areas.Common.Models.Tags
{
    public class TagViewModel
    {

        /// <summary>
        /// Nullable because it is copied straight from the entity; a tag without an id also gives a
        /// null tagId route value in RedirectUrl.
        /// </summary>
        public long? Id { get; set; }

        public string InternalName { get; set; }

        public string Label { get; set; }

        public string InternalDescription { get; set; }

        public string DescriptionLabel { get; set; }

        public long? TagCategoryId { get; set; }

        public string Color { get; set; }

        public string PictureKey { get; set; }

        public int? Priority { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>
        /// Not touched by Load; only the code that builds the view model decides its value.
        /// </summary>
        public bool RequirePortalRefresh { get; set; }

        public DateTime? CreationTime { get; set; }

        public long? CreationUserId { get; set; }

        public DateTime? UpdateTime { get; set; }

        public long? UpdateUserId { get; set; }

        public DateTime? DeleteTime { get; set; }

        public long? DeleteUserId { get; set; }

        public string RedirectUrl { get; set; }

        /// <summary>
        /// Not touched by Load; it stays false unless the caller turns it on.
        /// </summary>
        public bool DisplayDeleteIcon { get; set; }



        /// <summary>
        /// Each call overwrites every field except the two caller-set flags, so calling it again on
        /// the same instance is harmless.
        /// </summary>
        public void Load(Tag tag, UriGenerator uriGenerator)
        {
            Id = tag.Id;
            TagCategoryId = tag.TagCategoryId;
            InternalName = tag.InternalName;
            Label = tag.GetLabel();
            InternalDescription = tag.InternalDescription;
            DescriptionLabel = tag.GetDescription();
            PictureKey = tag.PictureKey;
            Color = tag.Color;
            Priority = tag.Priority;
            IsVisible = tag.IsVisible;

            // The tagged items' page (the root TagController's Index), from whatever area the tag is shown in.
            RedirectUrl = uriGenerator.GetUriByAction("Index", "Tag", new { area = "", tagId = tag.Id });

            // Audit values are copied as is, so a tag that was never updated or deleted keeps null
            // update and delete fields.
            CreationUserId = tag.CreationUserId;
            CreationTime = tag.CreationTime;
            UpdateUserId = tag.UpdateUserId;
            UpdateTime = tag.UpdateTime;
            DeleteUserId = tag.DeleteUserId;
            DeleteTime = tag.DeleteTime;

        }

    }

}
