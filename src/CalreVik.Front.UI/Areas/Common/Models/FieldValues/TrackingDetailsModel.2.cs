using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.ImpactAnalysis;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities;
using CalreVik.BLL.Core.Utilities.DataTypes;

namespace CalreVik.Front.UI.Areas.Common.Models.FieldValues
{
    /// <summary>
    /// Who created, last updated and deleted a record, and when, with times converted to the user's
    /// time zone for display.
    /// </summary>
    public class TrackingDetailsModel
    {
        /// <summary>
        /// Gets or sets the creation time.
        /// </summary>
        /// <value>
        /// The creation time.
        /// </value>
        public DateTime? CreationTime { get; set; }

        /// <summary>
        /// Gets the formatted creation time.
        /// </summary>
        /// <value>
        /// The formatted creation time.
        /// </value>
        public string? FormattedCreationTime
        {
            // "g" is the general short date and time pattern of the current culture, so the text
            // follows the request culture; null while the time is null.
            get { return CreationTime?.ToString("g"); }
        }

        /// <summary>
        /// Gets or sets the user login creation.
        /// </summary>
        /// <value>
        /// The user login creation.
        /// </value>
        public string? UserLoginCreation { get; set; }

        /// <summary>
        /// Gets or sets the name of the user full.
        /// </summary>
        /// <value>
        /// The name of the user full.
        /// </value>
        public string? UserFullNameCreation { get; set; }

        /// <summary>
        /// Gets or sets the update time.
        /// </summary>
        /// <value>
        /// The update time.
        /// </value>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// Gets the formatted update time.
        /// </summary>
        /// <value>
        /// The formatted update time.
        /// </value>
        public string? FormattedUpdateTime
        {
            get { return UpdateTime?.ToString("g"); }
        }

        /// <summary>
        /// Gets or sets the user login last update.
        /// </summary>
        /// <value>
        /// The user login last update.
        /// </value>
        public string? UserLoginLastUpdate { get; set; }

        /// <summary>
        /// Gets or sets the name of the user full.
        /// </summary>
        /// <value>
        /// The name of the user full.
        /// </value>
        public string? UserFullNameUpdate { get; set; }

        /// <summary>
        /// Gets or sets the delete time.
        /// </summary>
        /// <value>
        /// The delete time.
        /// </value>
        public DateTime? DeleteTime { get; set; }

        /// <summary>
        /// Gets the formatted delete time.
        /// </summary>
        /// <value>
        /// The formatted delete time.
        /// </value>
        public string? FormattedDeleteTime
        {
            // Null for records that were never deleted, so views can test this instead of
            // DeleteTime.
            get { return DeleteTime?.ToString("g"); }
        }

        /// <summary>
        /// Gets or sets the user login deletion.
        /// </summary>
        /// <value>
        /// The user login deletion.
        /// </value>
        public string? UserLoginDeletion { get; set; }

        /// <summary>
        /// Load the instance propeties from metadata instance.
        /// </summary>
        /// <param name="metadataInstance">The metadata instance.</param>
        /// <param name="userService">Service for requesting users.</param>
        public void Load(MetadataInstance metadataInstance, IUserService userService)
        {
            // Each timestamp goes through the same user time zone conversion so the three values
            // shown can be compared directly.
            this.CreationTime = DataTypeConversionManager.ConvertToTimeZoneUser(metadataInstance.CreationTime);
            this.UpdateTime = DataTypeConversionManager.ConvertToTimeZoneUser(metadataInstance.UpdateTime);
            this.DeleteTime = DataTypeConversionManager.ConvertToTimeZoneUser(metadataInstance.DeleteTime);

            // User lookups come after the times; the three Load overloads differ only in the
            // source entity.
            LoadPropertiesFromUSerIds(metadataInstance.CreationUserId, metadataInstance.UpdateUserId, metadataInstance.DeleteUserId, userService);
        }

        /// <summary>
        /// Load the instance propeties from impact analysis instance.
        /// </summary>
        /// <param name="impactAnalysisInstance">The impact analysis instance.</param>
        /// <param name="userService">Service for requesting users.</param>
        public void Load(ImpactAnalysisInstance impactAnalysisInstance, IUserService userService)
        {
            this.CreationTime = DataTypeConversionManager.ConvertToTimeZoneUser(impactAnalysisInstance.CreationTime);
            this.UpdateTime = DataTypeConversionManager.ConvertToTimeZoneUser(impactAnalysisInstance.UpdateTime);
            this.DeleteTime = DataTypeConversionManager.ConvertToTimeZoneUser(impactAnalysisInstance.DeleteTime);

            LoadPropertiesFromUSerIds(impactAnalysisInstance.CreationUserId, impactAnalysisInstance.UpdateUserId, impactAnalysisInstance.DeleteUserId, userService);
        }

        /// <summary>
        /// Load the instance propeties from association instance.
        /// </summary>
        /// <param name="associationInstance">The association instance.</param>
        /// <param name="userService">Service for requesting users.</param>
        public void Load(AssociationInstance associationInstance, IUserService userService)
        {
            this.CreationTime = DataTypeConversionManager.ConvertToTimeZoneUser(associationInstance.CreationTime);
            this.UpdateTime = DataTypeConversionManager.ConvertToTimeZoneUser(associationInstance.UpdateTime);
            this.DeleteTime = DataTypeConversionManager.ConvertToTimeZoneUser(associationInstance.DeleteTime);

            LoadPropertiesFromUSerIds(associationInstance.CreationUserId, associationInstance.UpdateUserId, associationInstance.DeleteUserId, userService);
        }

        /// <summary>
        /// One user lookup per non-null id, so up to three calls even when the same user did every
        /// step. A null id leaves that login and name unchanged from any earlier load.
        /// </summary>
        private void LoadPropertiesFromUSerIds(long? creationUserId, long? updateUserId, long? deleteUserId, IUserService userService)
        {
            if (creationUserId != null)
            {
                // The returned user is dereferenced straight away, so an id that no longer
                // resolves to a user fails the whole load.
                var user = userService.GetById(creationUserId.Value);
                this.UserLoginCreation = user.Login;
                this.UserFullNameCreation = UserHelper.GetFullName(user);
            }
            if (updateUserId != null)
            {
                var user = userService.GetById(updateUserId.Value);
                this.UserLoginLastUpdate = user.Login;
                this.UserFullNameUpdate = UserHelper.GetFullName(user);
            }
            if (deleteUserId != null)
            {
                // Only the login is kept for deletion; there is no full name property for the
                // deleting user.
                var user = userService.GetById(deleteUserId.Value);
                this.UserLoginDeletion = user.Login;
            }
        }
    }
}
