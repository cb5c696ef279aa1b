using Microsoft.Extensions.Options;
using System;

namespace CalreVik.Front.BLL.AppSettingManagement
{
    /// <summary>
    ///     Options that can be updated and saved
    /// </summary>
    /// <typeparam name="T">Options type</typeparam>
    public interface IWritableOptions<out T> : IOptions<T> where T : class, new()
    {
        /// <summary>
        ///     Apply changes to the options
        /// </summary>
        /// <param name="applyChanges">Changes to apply</param>
        void Update(Action<T> applyChanges);
    }
}
