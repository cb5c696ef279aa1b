using CalreVik.DAL.Criteria;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.UserGridOption
{
    /// <summary>
    /// Width is kept as the string it was received as; no unit or number is parsed here.
    /// </summary>
    public class UserGridColumnParameters
    {
        public string Field { get; set; }

        public string Width { get; set; }
    }

    /// <summary>
    /// contains data used for grid option
    /// </summary>
    public class UserGridOptionParameters
    {
        public FilterDTO Parameters { get; set; }

        /// <summary>
        /// Displayed columns and their width
        /// </summary>
        public List<UserGridColumnParameters> ColumnsDisplayed { get; set; }

        /// <summary>
        /// Displayed grouped columns
        /// </summary>
        public List<string> ColumnsGrouped { get; set; }

        /// <summary>
        /// Lists and filter start empty rather than null, so a new instance can be serialised or
        /// iterated at once.
        /// </summary>
        public UserGridOptionParameters()
        {
            Parameters = new FilterDTO();
            ColumnsDisplayed = new List<UserGridColumnParameters>();
            ColumnsGrouped = new List<string>();
        }
    }
}
