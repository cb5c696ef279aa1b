using CalreVik.BLL.Core.Entities.Help;
using CalreVik.BLL.Core.Entities.Security;

namespace CalreVik.BLL.Services.Help
{
    /// <summary>
    /// Result of a help complement save, serialized for the browser.
    /// </summary>
    public class HelpManagementResult
    {
        /// <summary>
        ///     Havea a get/set for javascript serialization
        /// </summary>
        public string LabelName { get; set; }
        /// <summary>
        ///     Havea a get/set for javascript serialization
        /// </summary>
        public string LabelDescription { get; set; }
        /// <summary>
        ///     Have a get/set for javascript serialization
        /// </summary>
        public HelpComplement HelpComplement { get; set; }
        /// <summary>
        ///     Have a get/set for javascript serialization
        /// </summary>
        public HelpManagementResultEnum HelpManagementResultEnum { get; set; }
    }
}
