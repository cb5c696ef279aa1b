/*
 * Chooses the data quality icon to show beside a metadata instance for the current user. It first
 * checks that the user may read data quality for the instance's domain. It then asks the readout
 * service for the state under the user's domain role metadata rights and maps that state to a
 * picture file under the UI pictures path. A null result means no icon, because either the user
 * lacks the right or the state is Undefined.
 */
using System.IO;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.DataQuality;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Contracts.Constants.DataQuality;
using CalreVik.Contracts.Constants.UI;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection.DataQualityPictures
{
    public class DataQualityPictureService : IDataQualityPictureService
    {
        readonly IDataQualityReadoutService _dataQualityReadoutService;
        readonly IDataQualityRightService _dataQualityRightService;
        readonly IActiveUserRightsProvider _activeUserRightsProvider;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// File names for the Good_plus, Good, Warning and Bad states respectively.
        /// </summary>
        const string pictureGoodplus = "QDD-Ok-Plus.png";
        const string pictureGood = "QDD-Ok.png";
        const string pictureWarn = "QDD-Warn.png";
        const string pictureBad = "QDD-Error.png";

        public DataQualityPictureService(IDataQualityReadoutService dataQualityReadoutService, 
            IDataQualityRightService dataQualityRightService,
            IActiveUserRightsProvider activeUserRightsProvider)
        {
            _dataQualityReadoutService = dataQualityReadoutService;
            _dataQualityRightService = dataQualityRightService;
            _activeUserRightsProvider = activeUserRightsProvider;
        }

        public string GetDataQualityPicture(MetadataInstance metadataInstance)
        {
            // One rights snapshot serves both the permission check and the state lookup, so both
            // see the same rights within a call.
            INavigationRightsCache navigationRights = _activeUserRightsProvider.GetNavigationRights(false);

            bool isActiveUserHaveQDDPermission =
            _dataQualityRightService.UserHasReadRightForDomain(new CalreVik.BLL.Services.Security.UserRights(navigationRights), metadataInstance.GetDomainId());

            if (!isActiveUserHaveQDDPermission)
                return null;

            DataQualityStateEnum dataQualityState = _dataQualityReadoutService.GetDataQualityStateForMetadata(metadataInstance, navigationRights.AllUserDomainRoleMetadataRights);

            var picName = "";

            switch (dataQualityState)
            {
                case DataQualityStateEnum.Good_plus:
                    picName = pictureGoodplus;
                    break;

                case DataQualityStateEnum.Good:

                    picName = pictureGood;
                    break;

                case DataQualityStateEnum.Warning:
                    picName = pictureWarn;
                    break;

                case DataQualityStateEnum.Bad:
                    picName = pictureBad;
                    break;

                // Undefined (no DQRs) maps to null, so the method returns no picture rather than a path to a
                // missing file.
                case DataQualityStateEnum.Undefined:
                    picName = null;
                    break;

                // States outside the listed cases are only logged as errors.
                default:
                    Logger.Error("Unknow data quality state " + dataQualityState);
                    break;

            }
            if (picName == null) return null;

            var picturePath = UIPathsConsts.DataQualityPicturesPath;
            // Path.Combine inserts the platform separator between folder and file, and
            // AddFirstSlash prefixes one more. On Linux, a Good state therefore gives "/" +
            // DataQualityPicturesPath + "/QDD-Ok.png" when that path has no trailing separator.
            return AddFirstSlash(Path.Combine(picturePath, picName));

        }

        /// <summary>
        /// add '/' for linux compatibility 
        /// </summary>
        string AddFirstSlash(string path) => Path.DirectorySeparatorChar + path;

    }
}
