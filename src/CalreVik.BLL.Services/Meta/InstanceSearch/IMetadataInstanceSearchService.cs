using System;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Favorite;
using CalreVik.BLL.Core.Entities.Settings;
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.Meta.Favorite;

namespace CalreVik.BLL.Services.Meta.InstanceSearch
{
    /// <summary>
    /// Lookup of metadata instances by type, criteria, content, composite key, name or event. Most
    /// overloads take an optional MetadataRightFilter, which is null by default.
    /// </summary>
    public interface IMetadataInstanceSearchService
    {
        /// <summary>
        /// Gets all active metadata instances for the given metadataType.
        /// </summary>
        /// <param name="metadataType">A metadata type.</param>
        /// <param name="allowDeleted">Set true to get deleted metadata.</param>
        /// <param name="metadataRightFilter">metadata right filter</param>
        /// <returns>A list of matching metadata instances.</returns>
        IList<MetadataInstance> GetAllFor(MetadataType metadataType, bool allowDeleted, MetadataRightFilter metadataRightFilter = null);

        /// <summary>
        /// Gets all metadata instances that match the given set of criterias.
        /// </summary>
        /// <param name="criteria">A metadata selection criteria.</param>
        /// <returns>A list of matching metadata instances.</returns>
        IEnumerable<MetadataInstance> GetAllFor(MetadataInstanceSearchCriteria criteria);

        /// <summary>
        /// Gets the metadata by content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="metadataType">Type of the metadata.</param>
        /// <param name="searchOnMainLabelOnly">if set to <c>true</c> [search on main label only].</param>
        /// <param name="metadataRightFilter">metadata right filter</param>
        /// <param name="metadataCategory">metadata category</param>
        /// <param name="metadataFamily">metadata family</param>
        /// <returns></returns>
        IEnumerable<MetadataInstance> GetByContent(string content, MetadataType metadataType = null, bool searchOnMainLabelOnly = true, MetadataRightFilter metadataRightFilter = null, MetadataCategory metadataCategory = null, MetadataFamily metadataFamily = null);

        /// <summary>
        /// Gets the metadata instance by composite key.
        /// </summary>
        /// <param name="compositeKey">The composite key.</param>
        /// <param name="metadataRightFilter">metadata right filter</param>
        /// <param name="allowDeleted">Indicates if a deleted metadata can be returned</param>
        /// <returns>The metadata instance is found; otherwise, null.</returns>
        IList<MetadataInstance> GetByCompositeKey(string compositeKey, MetadataRightFilter metadataRightFilter = null, bool allowDeleted = false);

        /// <summary>
        /// Gets the metadata that are parents of the given meta-data.
        /// </summary>
        /// <param name="initialMetadata">Initial metadata.</param>
        /// <param name="filterRight">right filter</param>
        /// <returns>Parents.</returns>
        IEnumerable<MetadataInstance> GetParentsOrSourcesOfMetadata(MetadataInstance initialMetadata, MetadataRightFilter filterRight = null);

        /// <summary>
        /// Returns metadata with the searched name and that respect filter right, metadata category, metadata Family and metadata type
        /// </summary>
        /// <param name="name">The metadata instance Name</param>
        /// <param name="metadataRightFilter">The filter right</param>
        /// <param name="metadataCategory">The metadata category</param>
        /// <param name="metadataFamily">The metadata family</param>
        /// <param name="metadataType">The metadata type</param>
        /// <returns>a list of metadata instances that respect all given parameter</returns>
        IList<MetadataInstance> GetByName(string name, MetadataRightFilter metadataRightFilter = null, MetadataCategory metadataCategory = null, MetadataFamily metadataFamily = null, MetadataType metadataType = null);

        /// <summary>
        /// Gets the favorites metadata instance for dashboard.
        /// </summary>
        /// <param name="favorites">The favorites.</param>
        /// <param name="fromDate">From date </param>
        /// <returns>list of FavoriteEventTime</returns>
        List<FavoriteEventTime> GetFavoritesMetadataInstanceForDashboard(List<CalreVik.BLL.Core.Entities.Meta.Favorite> favorites, DateTime fromDate);

        /// <summary>
        /// Gets the metadata instance by metadata event type added after a date.
        /// </summary>
        /// <param name="metadataEventType">The metadata event type.</param>
        /// <param name="fromTime">The time from which metadata are limited.</param>
        /// <returns>A list of metadata instance</returns>
        IEnumerable<MetadataInstance> GetByMetadataEventType(MetadataEventType metadataEventType, DateTime fromTime);

        /// <summary>
        /// Pairs each metadata instance with the event type that put it in a notification mail.
        /// Instances after fromDate are selected according to the given application settings. The
        /// result is a list of pairs rather than a dictionary, so the same event type can appear
        /// more than once.
        /// </summary>
        List<KeyValuePair<MetadataEventType, MetadataInstance>> GetMetadataInstanceForMail(List<ApplicationSetting> applicationSettings, DateTime fromDate);

        /// <summary>
        /// Gets the metadata by content.
        /// </summary>
        /// <param name="content">The content.</param>
        /// <param name="fields">The field keys.</param>
        /// <param name="metadataType">The metadata type.</param>
        /// <param name="searchOnMainLabelOnly">if set to <c>true</c> [search on main label only].</param>
        /// <param name="metadataRightFilter">metadata right filter</param>
        /// <param name="metadataCategory">metadata category</param>
        /// <returns>the list of metada</returns>
        IEnumerable<MetadataInstance> GetByContentInSpecificFields(string content, List<long> fields,
            MetadataType metadataType = null, bool searchOnMainLabelOnly = true, MetadataRightFilter metadataRightFilter = null, MetadataCategory metadataCategory = null);

        /// <summary>
        /// Gets all active metadata instances for the given metadataType.
        /// </summary>
        /// <param name="metadataType">A metadata type.</param>
        /// <param name="metadataRightFilter">metadata right filter</param>
        /// <returns>A list of matching metadata instances.</returns>
        IList<MetadataInstance> GetAllForMetadataType(MetadataType metadataType, MetadataRightFilter metadataRightFilter = null);
    }
}
