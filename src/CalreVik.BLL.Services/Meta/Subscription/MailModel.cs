/*
 * Plain data classes that form an email's view model: a MailModel holds the recipient's names, the
 * site root, a logo and a body whose blocks are keyed by string, each block holding a parent row
 * and rows grouped by event type.
 */
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;

namespace CalreVik.BLL.Services.Meta.Subscription
{
    public class MailModel
    {
        public string UserFirstName { get; set; }
        public string UserLastName { get; set; }
        public string WebSiteRootUrl { get; set; }
        public string Logo { get; set; }
        public BodyMailModel Body { get; set; }
    }

    public class BodyMailModel
    {
        /// <summary>
        /// Both dictionaries start empty, so callers can add blocks without null checks.
        /// </summary>
        public Dictionary<string, BlockMailModel> ParentOrSourceBlockModels { get; set; } = new Dictionary<string, BlockMailModel>();
        public Dictionary<string, BlockMailModel> MetadataTypeBlockModels { get; set; } = new Dictionary<string, BlockMailModel>();
    }

    public class BlockMailModel
    {
        public RowMailModel ParentRowMail { get; set; }

        public bool ParentUpdated { get; set; }

        public string Icon { get; set; }

        /// <summary>
        /// Starts empty; each event type maps to its own list of rows.
        /// </summary>
        public Dictionary<MetadataEventType, List<RowMailModel>> UnderlyingMetadata { get; set; } = 
            new Dictionary<MetadataEventType, List<RowMailModel>>();
    }

    public class RowMailModel
    {
        public string RowLabel { get; set; }

        public string RowUrl { get; set; }
    }
}
