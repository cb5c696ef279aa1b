/*
 * Plain data holders for a mail: the user's first and last name, the site root URL, a logo and a
 * body, plus a label and URL for each row.
 */
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.Favorite
{
    public class MailModel
    {
        public string UserFirstName { get; set; }
        public string UserLastName { get; set; }
        public string WebSiteRootUrl { get; set; }
        public string Logo { get; set; }
        public BodyMailModel Body { get; set; }
    }
    public class RowMailModel
    {
        public string RowLabel { get; set; }
        public string RowUrl { get; set; }
    }
}
