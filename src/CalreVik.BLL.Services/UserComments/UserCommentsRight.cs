/*
 * Permission flags for comments; deleting needs either Delete or IsAdmin to be set.
 */
namespace CalreVik.BLL.Services.UserComments
{
    public class UserCommentsRight
    {
        public bool Read { get; set; }
        public bool Post { get; set; }
        public bool Edit { get; set; }
        public bool Delete { get; set; }
        public bool IsAdmin { get; set; }
    }
}
