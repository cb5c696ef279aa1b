/*
 * Maps a MetadataHistory into a view model. It keeps the modification date and builds one
 * AuthorHistoryModel per author through that model's own Load.
 */
using CalreVik.BLL.Services.Historical;

namespace CalreVik.Front.UI.Areas.Common.Models.MetaHistories
{
    public class MetadataHistoryModel
    {
        public MetadataHistoryModel()
        {
            AuthorHistories = new List<AuthorHistoryModel>();
        }

        public DateTime ModifiedDate { get; set; }

        public List<AuthorHistoryModel> AuthorHistories { get; }

        public void Load(MetadataHistory metadataHistorical)
        {
            ModifiedDate = metadataHistorical.ModifiedDate;
            foreach (var author in metadataHistorical.AuthorHistories)
            {

                // Each author gets a fresh model, so field pairs never mix between authors.
                var authorHistoryModel = new AuthorHistoryModel();
                authorHistoryModel.Load(author);
                AuthorHistories.Add(authorHistoryModel);
            }
        }
    }
}
