/*
 * Describes one deleted metadata item in the recycle bin grid: its category, type display
 * attributes, state colour, domain, who deleted it, how and when. It implements
 * IGridViewModelSelectable through the read-only Id and Selectable properties, which forward
 * MetadataId and IsRestorable.
 */
using CalreVik.BLL.Core.Entities.Meta;
using Microsoft.AspNetCore.Http;
using CalreVik.Front.BLL.MVC.Models;
using System;
using System.ComponentModel.DataAnnotations;
using System.Transactions;

namespace CalreVik.Front.UI.Areas.Organization.Models.RecycleBin
{
    public class MetadataForRecycleBinViewModel : IGridViewModelSelectable
    {
        public long MetadataCategoryId { get; set; }

        public string MetadataCategoryLabel { get; set; }

        public long MetadataTypeId { get; set; }

        public string MetadataTypePicture { get; set; }

        public string MetadataTypeColor { get; set; }

        public string MetadataTypeLabel { get; set; }

        public string MetadataMainLabel { get; set; }

        public long MetadataId { get; set; }

        public string MetadataStateColor { get; set; }

        public long DomainId { get; set; }

        public string DomainLabel { get; set; }

        public long DeletedUserId { get; set; }

        public string DeleteUserFullName { get; set; }

        /// <summary>
        /// Deletion type. See TaskActionCode.
        /// </summary>
        public string DeleteType { get; set; }

        /// <summary>
        /// Deletion type label. See TaskActionCode.
        /// </summary>
        public string DeleteTypeLabel { get; set; }

        public string MetadataTypeTooltip { get; set; }

        public DateTime DeleteTime { get; set; }

        /// <summary>
        /// The grid identifies the row by the metadata's own id.
        /// </summary>
        public long Id => MetadataId;

        /// <summary>
        /// Selection follows IsRestorable, so it changes whenever the caller sets that flag.
        /// </summary>
        public bool Selectable => IsRestorable;

        public bool IsRestorable { get; set; }

    }
}
