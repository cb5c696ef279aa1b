/*
 * Holds, for one author on one day, the fields they changed; Author stays null when the value had
 * no user.
 */
namespace CalreVik.BLL.Services.Historical
{
    public class AuthorHistory
    {
        public AuthorHistory()
        {
            FieldsAndFieldValuesHistories = new List<FieldsAndFieldValuesHistory>();
        }

        public List<FieldsAndFieldValuesHistory> FieldsAndFieldValuesHistories { get; }
        public string Author { get; set; }
        public long? AuthorId { get; set; }
    }
}
