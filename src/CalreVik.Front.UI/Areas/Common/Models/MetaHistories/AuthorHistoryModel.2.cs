/*
 * Copies one author's entry from a historical record into a display model. Load takes the author
 * name and id and turns each field history into a label and value pair.
 */
using CalreVik.BLL.Services.Historical;

namespace CalreVik.Front.UI.Areas.Common.Models.MetaHistories
{
    public class AuthorHistoryModel
    {
        public AuthorHistoryModel()
        {
            FieldsAndFieldValuesHistoriesModels = new List<FieldsAndFieldValuesHistoryModel>();
        }

        /// <summary>
        /// Created once in the constructor and only appended to by Load, so calling Load twice
        /// repeats every pair.
        /// </summary>
        public List<FieldsAndFieldValuesHistoryModel> FieldsAndFieldValuesHistoriesModels { get; }

        public string Author { get; set; }

        public long? Id { get; set; }

        public void Load(AuthorHistory authorHistorical)
        {
            Author = authorHistorical.Author;
            Id = authorHistorical.AuthorId;

            foreach (var field in authorHistorical.FieldsAndFieldValuesHistories)
            {
                var fieldsAndFieldValuesHistoryModel = new FieldsAndFieldValuesHistoryModel
                {
                    FieldValue = field.FieldValue,
                    FieldLabel = field.FieldLabel
                };
                FieldsAndFieldValuesHistoriesModels.Add(fieldsAndFieldValuesHistoryModel);
            }
        }
    }
}
