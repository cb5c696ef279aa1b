using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace CalreVik.Contracts.DTO.Features;

/// <summary>
/// Transfer object model for ApplicationFeatureMenu entities.
/// </summary>
[DebuggerDisplay("ApplicationFeatureMenuDTO Id={Id}")]
[DataContract(Name = "ApplicationFeatureMenu")]
public class ApplicationFeatureMenuDTO
{
    #region attributes

    /// <summary>
    /// ApplicationFeatureMenu identifier
    /// </summary>
    [DataMember]
    public Int64? Id { get; set; }

    /// <summary>
    /// ApplicationFeature foreign key
    /// </summary>
    [DataMember]
    public Int64 ApplicationFeatureId { get; set; }

    /// <summary>
    /// Menu foreign key.
    /// </summary>
    [DataMember]
    public Int64 MenuId { get; set; }

    #endregion attributes

    #region constructors

    /// <summary>
    /// Creates an empty instance of ApplicationFeatureMenuDTO.
    /// </summary>
    public ApplicationFeatureMenuDTO()
    {
    }

    #endregion constructors
}
