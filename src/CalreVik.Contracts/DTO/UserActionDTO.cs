namespace CalreVik.Contracts.DTO;

using System;
using System.Diagnostics;
using System.Runtime.Serialization;

/// <summary>
/// Degine le type des actions pour en garder un historique
/// </summary>
[DebuggerDisplay("UserActionDTO Id={Id}")]
[DataContract]
public class UserActionDTO
{
    /// <summary>
    /// Identifiant unique de l'action
    /// </summary>
    [DataMember]
    public Nullable<long> Id { get; set; }
    /// <summary>
    /// Identifiant de l'utilisateur initiateur de l'action
    /// </summary>
    [DataMember]
    public long UserId { get; set; }
    /// <summary>
    /// Action qui est faite par l'utilisateur;Nom de l'action choisie par l'utilisateur
    /// </summary>
    [DataMember]
    public string EventType { get; set; }
    /// <summary>
    /// Objet sur lequel laction est faite; Peut etre un Id de reluatin ..
    /// </summary>
    [DataMember]
    public string ObjectId { get; set; }
    /// <summary>
    /// Gets or sets the EventTime property value
    /// </summary>
    [DataMember]
    public DateTime EventTime { get; set; }
}
