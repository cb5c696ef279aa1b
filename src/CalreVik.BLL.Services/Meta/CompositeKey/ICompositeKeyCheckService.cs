/*
 * Returns messages for one FieldAssociableElement through a single GetStatistics call.
 */
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.Framework.ExecutionMessages;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Meta.CompositeKey
{
    public interface ICompositeKeyCheckService
    {
        IEnumerable<IMessage> GetStatistics(FieldAssociableElement fieldAssociableElement);
    }
}
