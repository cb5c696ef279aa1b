/*
 * Groups the author entries for one calendar day, and ModifiedDate holds only the date part.
 */
namespace CalreVik.BLL.Services.Historical
{
    public class MetadataHistory
    {
        public MetadataHistory()
        {
            AuthorHistories = new List<AuthorHistory>();
        }

        public DateTime ModifiedDate { get; set; }
        public List<AuthorHistory> AuthorHistories { get; }
    }
}
