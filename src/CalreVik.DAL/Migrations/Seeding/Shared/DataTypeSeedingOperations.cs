/*
 * Looks up and creates data type records for seeding through the data types repository.
 * GetOrCreateDataType is the only member that writes: it returns an existing record by name or
 * saves a new one. The named accessors, such as StringFieldType, all go through ForceGet. ForceGet
 * only reads and throws SeedingException when the name is absent, so each data type must be
 * created with GetOrCreateDataType before any accessor for it is called.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Technical;
using NLog;


namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    /// <summary>
    /// Represents a public class DataTypeSeedingOperations.
    /// </summary>
    /// <seealso cref="IDataTypeSeedingOperations" />
    public class DataTypeSeedingOperations : IDataTypeSeedingOperations
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The data types record repository
        /// </summary>
        private readonly IDataTypesRecordRepository _dataTypesRecordRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="DataTypeSeedingOperations"/> class.
        /// </summary>
        /// <param name="dataTypesRecordRepository">The data types record repository.</param>
        public DataTypeSeedingOperations(IDataTypesRecordRepository dataTypesRecordRepository)
        {
            _dataTypesRecordRepository = dataTypesRecordRepository;
        }

        /// <summary>
        /// Gets or creates a data type.
        /// </summary>
        /// <param name="name">The data type name.</param>
        /// <param name="internalDescription">The data type's description</param>
        /// <param name="internalDataType">if set to <c>true</c> [internal data type].</param>
        /// <returns></returns>
        public DataTypesRecord GetOrCreateDataType(string name, string internalDescription, bool internalDataType = false)
        {
            // The lookup is by name only. When a record exists it is returned unchanged, so a
            // differing description or internal flag passed here is not written.
            var dataType = GetDataType(name);
            if (dataType == null)
            {
                dataType = new DataTypesRecord
                {
                    InternalName = name,
                    InternalDescription = internalDescription,
                    InternalDataType = internalDataType
                };
                _dataTypesRecordRepository.Save(dataType);
                // Logging happens only on the creation path. Returning an existing record saves
                // nothing and logs nothing.
                Logger.Info($"Created DataType DataTypesRecord with id {dataType.EntityId} and name {name}");
            }

            return dataType;
        }

        public DataTypesRecord GetDataType(string name)
        {
            // Both callers, GetOrCreateDataType and ForceGet, treat a null result from GetByName
            // as a missing name.
            return _dataTypesRecordRepository.GetByName(name);
        }
        public DataTypesRecord BooleanFieldType()
        {
            return ForceGet("Boolean");

        }
        public DataTypesRecord StringFieldType()
        {
            return ForceGet("String");
        }
        public DataTypesRecord IntegerFieldType()
        {
            // The integer accessor looks up the record named LongInteger, so that exact name must
            // have been seeded.
            return ForceGet("LongInteger");
        }

        public DataTypesRecord DecimalFieldType()
        {
            return ForceGet("Decimal");
        }

        public DataTypesRecord DateFieldType()
        {
            return ForceGet("Date");
        }
        public DataTypesRecord DateTimeFieldType()
        {
            return ForceGet("DateTime");
        }
        public DataTypesRecord TimeFieldType()
        {
            return ForceGet("Time");
        }

        public DataTypesRecord MultiLineFieldType()
        {
            return ForceGet("MultilineText");
        }

        public DataTypesRecord RichMultiLineFieldType()
        {
            return ForceGet("RichMultilineText");
        }

        public DataTypesRecord IconFieldType()
        {
            return ForceGet("Icon");
        }

        public DataTypesRecord ProtectedStringFieldType()
        {
            return ForceGet("ProtectedString");
        }
        public DataTypesRecord PredefinedListFieldType()
        {
            return ForceGet("PredefinedList");
        }
        public DataTypesRecord AttachmentFieldType()
        {
            // Attachments resolve to the record named FileAttachment.
            return ForceGet("FileAttachment");
        }

        /// <summary>
        /// Every named accessor goes through this method. It reads the record by exact name and
        /// turns a missing one into a SeedingException that names it, so a seeding run stops at the
        /// first type used before it was created instead of passing null on.
        /// </summary>
        private DataTypesRecord ForceGet(string name)
        {
            var dataType = GetDataType(name);
            if (dataType == null)
            {
                throw new SeedingException($"{name} has not been created before call.");
            }

            return dataType;
        }
        public DataTypesRecord JsonType()
        {
            return ForceGet("Json");
        }

        public DataTypesRecord UrlType()
        {
            return ForceGet("Url");
        }
    }
}
