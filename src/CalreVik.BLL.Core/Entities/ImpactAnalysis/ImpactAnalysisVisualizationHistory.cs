/*
 * Records one viewing of an impact analysis instance, with the viewing user and time. The instance
 * itself is loaded on each read through the injected impact analysis service. Validate yields a
 * single RequiredNotSet error when ImpactAnalysisInstanceId is missing, and IsValid is true only
 * when that id is set.
 */
using System.Diagnostics;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions;
using System;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Entities.ImpactAnalysis;

[DebuggerDisplay("ImpactAnalysisVisualizationHistory Id={Id}")]
public class ImpactAnalysisVisualizationHistory : IIdentifiable
{
    #region DI

    private readonly IImpactAnalysisService _impactAnalysisService;

    public ImpactAnalysisVisualizationHistory(IImpactAnalysisService impactAnalysisService)
    {
        _impactAnalysisService = impactAnalysisService;
    }

    #endregion //DI

    #region Properties

    public bool IsNew => !Id.HasValue;
    public string PrintableIdentifier => "ImpactAnalysisVisualizationHistory:" + Id.SafeToString();

    #endregion //Properties

    #region Columns

    public long? Id { get; set; }

    public long? ImpactAnalysisInstanceId { get; set; }

    #endregion //Columns

    #region Laziness properties

    /// <summary>
    /// HasValue is checked first, so the throwing path of GetValueOrThrow is not reached from here.
    /// A null id gives null without calling the service, and each read fetches the instance again.
    /// </summary>
    public ImpactAnalysisInstance ImpactAnalysisInstance => ImpactAnalysisInstanceId.HasValue ? _impactAnalysisService.GetById(ImpactAnalysisInstanceId.GetValueOrThrow("Unable to resolve impact analysis instance")) : null;

    #endregion //Laziness properties

    #region Identification and delete information

    public long? VisualizationUserId { get; set; }
    public DateTime? VisualizationTime { get; set; }

    #endregion //Identification and delete information

    #region Validations

    /// <summary>
    /// As an iterator, this method checks the factory for null only when enumeration begins.
    /// </summary>
    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        if (modelAnomalyFactory == null)
        {
            throw new NullReferenceException(nameof(modelAnomalyFactory));
        }

        if (!ImpactAnalysisInstanceId.HasValue)
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.RequiredNotSet, nameof(ImpactAnalysisInstanceId));
        }
    }

    /// <summary>
    /// Any() stops at the first error, so validity depends only on whether the instance id is
    /// present.
    /// </summary>
    public bool IsValid()
    {
        var tmptyEntityModelErrorFactory = new SimpleEntityModelErrorFactory();
        return !Validate(tmptyEntityModelErrorFactory).Any();
    }

    #endregion //Validations

    private readonly static ILogger Logger = LogManager.GetCurrentClassLogger();
}
