using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions.Statistic
{
    /// <summary>
    /// Context service.
    /// </summary>
    public interface IContextService : IDataReadService<Context>, IDataSaveService<Context>
    {
        /// <summary>
        /// Deletes physical.
        /// </summary>
        /// <param name="context">Context.</param>
        void DeletePhysical(Context context);

        /// <summary>
        /// Deletes list physical.
        /// </summary>
        /// <param name="contexts">List of contexts.</param>
        void DeleteListPhysical(List<Context> contexts);
    }
}
