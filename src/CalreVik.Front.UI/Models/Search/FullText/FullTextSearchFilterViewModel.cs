/*
 * Describes one full-text search filter by numeric id, name, data area and FilterIdByType string,
 * all held as plain settable values.
 */
namespace CalreVik.Front.UI.Models.Search.FullText
{
    public class FullTextSearchFilterViewModel
    {

        public long FilterId
        {
            get;
            set;
        }

        public string FilterName
        {
            get;
            set;
        }
        public string FilterDataArea
        {
            get;
            set;
        }

        public string FilterIdByType
        {
            get;
            set;
        }
    }
}
