using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.BLL.Services.ImportExportCommon
{
    /// <summary>
    /// An import message about an object
    /// </summary>
    public abstract class ObjectImportMessageBase<TObject> : ExecutionMessage where TObject : class, IIdentifiable
    {
        /// <summary>
        /// The altered object may be omitted for messages that concern no single instance, leaving
        /// AlteredObject null.
        /// </summary>
        protected ObjectImportMessageBase(MessageLevelEnum level, string message, TObject alteredObject = null)
            : base(level, message)
        {
            AlteredObject = alteredObject;
            // Starts as an empty list so readers can enumerate conflicts without a null check when
            // none are found.
            ConflictingObjects = new List<TObject>();
        }

        /// <summary>
        /// Instance on which the action takes place
        /// </summary>
        public TObject AlteredObject { get; set; }

        /// <summary>
        /// Additional instances that constitute conflicts
        /// </summary>
        public IEnumerable<TObject> ConflictingObjects { get; set; }
    }
}
