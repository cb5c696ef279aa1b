/*
 * Reports the outcome of a tag operation, with the saved tag and its ID when there is one.
 */
using CalreVik.BLL.Core.Entities.Tags;

namespace CalreVik.BLL.Services.Tags.Results
{
    public class TagResult
    {
        public TagResultEnum Result { get; set; }
        public long? TagId { get; set; }
        public Tag Tag { get; set; }

        /// <summary>
        /// True only for the four error codes; any other code, AlreadyExist included, does not
        /// count as an error.
        /// </summary>
        public bool IsError => Result == TagResultEnum.AddError || Result == TagResultEnum.DeleteError ||
                               Result == TagResultEnum.UpdateError || Result == TagResultEnum.Error;
    }
}
