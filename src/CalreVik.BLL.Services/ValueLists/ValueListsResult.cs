/*
 * Carries the outcome of a value list operation, pairing a result code with its related data.
 */
using CalreVik.BLL.Core.Entities.ValueLists;

namespace CalreVik.BLL.Services.ValueLists
{
    public class ValueListsResult
    {
        public string LabelName { get; set; }

        public string LabelDescription { get; set; }

        public ValueList ValueList { get; set; }

        /// <summary>
        /// Non-nullable, so it is 0 when nothing was deleted.
        /// </summary>
        public long ValueListIdDeleted { get; set; }

        public ValueListsResultEnum ValueListsResultEnum { get; set; }
    }
}
