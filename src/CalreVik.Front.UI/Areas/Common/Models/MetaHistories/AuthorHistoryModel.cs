/*
 * Builds a view model for one author's entry in a metadata history. Load copies the author name
 * and id, then turns each field label and value pair of the source history into a
 * FieldsAndFieldValuesHistoryModel appended to the list the constructor creates.
 */
using CalreVik.BLL.Services.Historical;
using System.Collections.Generic;

namespace CalreVik.Front.UI.Areas.Common.Models.MetaHistories
{
    public class AuthorHistoryModel
    {
        public AuthorHistoryModel()
        {
            FieldsAndFieldValuesHistoriesModels = new List<FieldsAndFieldValuesHistoryModel>();
        }
        public List<FieldsAndFieldValuesHistoryModel> FieldsAndFieldValuesHistoriesModels { get; }
        public string Author { get; set; }
        public long? Id { get; set; }

        /// <summary>
        /// Appends rather than replaces, so calling Load twice on one instance duplicates every
        /// field pair.
        /// </summary>
        public void Load(AuthorHistory authorHistorical)
        {
            Author = authorHistorical.Author;
            Id = authorHistorical.AuthorId;
            foreach (var fieldsAndFieldValuesHistory in authorHistorical.FieldsAndFieldValuesHistories)
            {
                var fildsAndFieldsValuesModel = new FieldsAndFieldValuesHistoryModel()
                {
                    FieldValue = fieldsAndFieldValuesHistory.FieldValue,
                    FieldLabel = fieldsAndFieldValuesHistory.FieldLabel,
                };
                FieldsAndFieldValuesHistoriesModels.Add(fildsAndFieldsValuesModel);
            }
        }
    }
}
