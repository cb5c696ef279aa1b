/*
 * Builds one row of the personal impact analysis grid from an impact analysis, its creator and the
 * metadata instance it concerns. Load copies ids, labels and the published flag, takes the last
 * update time or else the creation time, and wraps the creator in a thumbnail picture model.
 * Domain labels go through a dictionary shared across rows, so each domain's label is read only
 * once per list.
 */
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using System;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserImpactAnalysis
{
    public class UserImpactAnalysisGridItemViewModel : IMetadataTypePictureViewModel
    {
        public long ImpactAnalysisInstanceId { get; set; }
        public long MetadataInstanceId { get; set; }
        public string MetadataMainLabel { get; set; }
        public string MetadataTypeLabel { get; set; }
        public string MetadataTypePicture { get; set; }
        public string StateColor { get; set; }
        public string ImpactAnalysisDecription { get; set; }
        public long MetadataTypeId { get; set; }
        public bool Published { get; set; }
        public bool IsDeletable { get; set; }
        /// <summary>
        /// Whether a row can be selected in the grid follows exactly whether it can be deleted.
        /// </summary>
        public bool Selectable
        {
            get { return IsDeletable; }
        }

        public DateTime? LastTime { get; set; }
        public string FormattedLastTime
        {
            get
            {
                // Short date in the current culture; null, not empty, when LastTime has no value.
                return LastTime?.ToString("d");
            }
        }

        public UserPictureGridViewModel CreateUser { get; set; }

        public int VisualizationCount { get; set; }
        public string DomainLabel { get; set; }

        /// <summary>
        /// The shared dictionary fills as rows load: the first row whose domain id is 7 adds 7 with
        /// that domain's label, and later rows in domain 7 reuse it. The metadata instance must
        /// have a domain with an id, and both entity ids must have values.
        /// </summary>
        public void Load(ImpactAnalysisInstance impactAnalysisInstance, User creator, MetadataInstance metadataInstance, IUserPictureService userPictureService, ref Dictionary<long, string> domainLabels)
        {
            this.Published = impactAnalysisInstance.IsPublished;
            this.ImpactAnalysisInstanceId = impactAnalysisInstance.Id.Value;
            this.ImpactAnalysisDecription = impactAnalysisInstance.Description;
            this.MetadataMainLabel = metadataInstance.GetMainLabel();
            this.MetadataInstanceId = metadataInstance.Id.Value;

            var metadataDomain = metadataInstance.GetDomain();
            var key = metadataDomain.Id.Value;
            if (!domainLabels.ContainsKey(key))
            {
                domainLabels.Add(key, metadataDomain.GetLabel());
            }
            DomainLabel = domainLabels[key];

            // UpdateTime wins when set, so an analysis never updated shows its creation time.
            LastTime = impactAnalysisInstance.UpdateTime != null ? impactAnalysisInstance.UpdateTime : impactAnalysisInstance.CreationTime;
            CreateUser = new UserPictureGridViewModel(creator, UserPicturePredefinedFormats.Thumbnail, userPictureService);
        }
    }
}
