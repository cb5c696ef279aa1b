/*
 * Result of checking an API token, carrying a nullable user id beside the base status and
 * messages.
 */
namespace CalreVik.Front.BLL.Api.Result
{
    public class CheckTokenResult : CheckElementResult
    {
        public long? UserId { get; set; }
        
        public CheckTokenResult()
        {
            Messages = new ();
        }
    }
}
