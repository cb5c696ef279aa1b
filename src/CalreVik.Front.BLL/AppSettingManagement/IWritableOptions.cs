using System;
using Microsoft.Extensions.Options;

namespace CalreVik.Front.BLL.AppSettingManagement
{
    /// <summary>
    /// An interface that allows an appSettings.json file to be dynamically read and modified
    /// </summary>
    /// <typeparam name="T">The class to be adopted</typeparam>
    public interface IWritableOptions<out T> : IOptions<T> where T : class, new()
    {
        /// <summary>
        /// Apply the provided changes to the options
        /// </summary>
        /// <param name="applyChanges"></param>
        void Update(Action<T> applyChanges);
    }
}
