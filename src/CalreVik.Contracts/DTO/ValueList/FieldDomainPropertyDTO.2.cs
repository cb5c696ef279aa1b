using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.ValueList;

/// <summary>
/// Transfer object model for FieldDomainProperty entities.
/// </summary>
[DebuggerDisplay("FieldDomainPropertyDTO Id={FieldDomainPropertyId}")]
[DataContract(Name = "FieldDomainProperty")]
public class FieldDomainPropertyDTO
{
    #region attributes

    /// <summary>
    /// FieldDomainProperty identifier, internal purpose
    /// </summary>
    [DataMember]
    public Int64? FieldDomainPropertyId { get; set; }

    /// <summary>
    /// Field foreign key
    /// </summary>
    [DataMember]
    public Int64 FieldId { get; set; }

    /// <summary>
    /// Domain foreign key.
    /// </summary>
    [DataMember]
    public Int64? DomainId { get; set; }

    /// <summary>
    /// Value list foreign key.
    /// </summary>
    [DataMember]
    public Int64? ValueListId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of FieldDomainPropertyDTO.
    /// </summary>
    public FieldDomainPropertyDTO()
    {
    }

    #endregion constructors
}
