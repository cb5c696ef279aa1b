using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;

using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.DataQuality;

/// <summary>
/// Represente une entrée de référence des données.
/// </summary>
[DebuggerDisplay("Value : {QualityValue, nq}, Date : {QualityDate, nq}, comment {Comment, nq}")]
public class DataQualityEntry
{
    /// <summary>
    /// Comment starts as an empty string, so it is never null unless later set to null. Load does
    /// not touch it.
    /// </summary>
    public DataQualityEntry()
    {
        Comment = string.Empty;
    }

    /// <summary>
    /// Charge les valeurs de la <see cref="DataQualityEntry"/>.
    /// </summary>
    /// <param name="associationInstanceId">Référence vers l'instance d'association.</param>
    /// <param name="associationDefinition">Référence vers le definition de l'associatin.</param>
    /// <param name="qualityValue">The value unit: "percent".</param>
    /// <param name="qualityDate">Date de qualité de la valeur.</param>
    /// <param name="control"> Metadata liée au controle</param>
    /// <param name="campaign">Metadata liée à la campagne.</param>
    /// <param name="informationMetadata"> Metadata liée à l'information.</param>
    public void Load(long? associationInstanceId, AssociationDefinition associationDefinition, double? qualityValue,DateTime qualityDate, MetadataInstance control, MetadataInstance campaign, MetadataInstance informationMetadata)
    {
        // Load sets every field except Comment, so a comment set before Load is kept. Until Load
        // runs, QualityDate holds default(DateTime).
        AssociationInstanceId = associationInstanceId;
        AssociationDefinition = associationDefinition;
        // The value may be null when no measure exists. The parameter docs give the unit as
        // percent, for example 87.5 meaning 87.5 %.
        QualityValue = qualityValue;
        QualityDate = qualityDate;
        Campaign = campaign;
        // The informationMetadata argument is stored in ObservedMetadata, under a different name.
        ObservedMetadata = informationMetadata;
        // The assignments are independent of one another, so their order does not matter.
        Control = control;
    }

    /// <summary>
    /// Référence vers l'association reliée.
    /// </summary>
    public long? AssociationInstanceId { get; internal set; }

    /// <summary>
    /// Permettre de récuperer ou modifier l'association définition.
    /// </summary>
    public AssociationDefinition AssociationDefinition { get; internal set; }

    /// <summary>
    /// Permettre de récuperer ou modifier la valeur de qualité de la data.
    /// </summary>
    public double? QualityValue { get; internal set; }

    /// <summary>
    /// Permettre de récuperer ou modifier la date de qualité de la data .
    /// </summary>
    public DateTime QualityDate { get; internal set; }

    /// <summary>
    /// Permettre de récuperer ou modifier le commentaire .
    /// </summary>
    [StringLength(int.MaxValue)]
    public string Comment { get; internal set; }

    /// <summary>
    /// Permettre de récuperer ou modifier les métadonnées associées à la campagne.
    /// </summary>
    public MetadataInstance Campaign { get; internal set; }

    /// <summary>
    /// Permettre de récuperer ou modifier les méta données associées au control de la qualité de la donnée.
    /// </summary>
    public MetadataInstance Control { get; internal set; }

    /// <summary>
    /// Permettre de récuperer ou modifier les informations liées a la donnée (DBA, entité ,piste d'amélioration).
    /// </summary>
    public MetadataInstance ObservedMetadata { get; internal set; }
}
