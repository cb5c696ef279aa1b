/*
 * Creates, updates and deletes data quality entries, which are stored as association instances.
 * Save maps an entry to an association instance, stamps tracking data for the user and persists
 * it. UpdateQualityValue loads an association by id, builds a value for its "QualityValue" field
 * under the caller's language and user, and saves it. DeleteEntry passes the id to the association
 * management service. Apart from Save's null-entry check, each method catches any exception and
 * logs it instead of rethrowing, so callers see failure only through Save's null result.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Services.Associations.AssociationInstanceManagement;
using NLog;
using System;

namespace CalreVik.BLL.Services.DataQuality;

public class DataQualityManagementService : IDataQualityManagementService {

    private readonly IDataQualityEntryMapper _dataQualityEntryMapper;
    private readonly IAssociationInstanceService _associationInstanceService;
    private readonly IAssociationInstanceManagementService _associationInstanceManagementService;
    private readonly IFieldService _fieldService;
    private readonly FieldValueFactory _fieldValueFactory;
    private readonly INavigationContextManager _navigationContextManager;
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public DataQualityManagementService(IDataQualityEntryMapper dataQualityEntryMapper,
                                        IAssociationInstanceService associationInstanceService,
                                        IFieldService fieldService,
                                        FieldValueFactory fieldValueFactory,
                                        INavigationContextManager navigationContextManager,
                                        IAssociationInstanceManagementService associationInstanceManagementService) {
        // Each dependency is checked here so that a missing one fails at construction rather than
        // on first use.
        _dataQualityEntryMapper = dataQualityEntryMapper ?? throw new ArgumentNullException(nameof(dataQualityEntryMapper));
        _associationInstanceService = associationInstanceService ?? throw new ArgumentNullException(nameof(associationInstanceService));
        _fieldService = fieldService ?? throw new ArgumentNullException(nameof(fieldService));
        _fieldValueFactory = fieldValueFactory ?? throw new ArgumentNullException(nameof(fieldValueFactory));
        _navigationContextManager = navigationContextManager ?? throw new ArgumentNullException(nameof(navigationContextManager));
        _associationInstanceManagementService = associationInstanceManagementService ?? throw new ArgumentNullException(nameof(associationInstanceManagementService));
    }

    /// <summary>
    /// Returns the instance's Id as read after saving, or null if mapping or saving threw.
    /// </summary>
    public long? Save(DataQualityEntry entry, long? userId) {
        // This check sits outside the try block, so a null entry throws to the caller instead of
        // being logged and turned into null.
        if (entry == null) {
            throw new ArgumentNullException(nameof(entry));
        }

        try {
            AssociationInstance instance = _dataQualityEntryMapper.LoadAssociationInstance(entry);
            // Tracking data is stamped before Save so that it is stored together with the mapped
            // data.
            instance.ManageTrackingProperties(userId);
            _associationInstanceService.Save(instance);
            Logger.Info($"new entry has been saved successfully (association id : {instance.Id})");
            return instance.Id;
        }
        catch (Exception ex) {
            Logger.Error(ex, "error while saving new data quality entry");
            // Null stands for any failure, and the exception is only logged.
            return null;
        }
    }

    public void UpdateQualityValue(long associationId, double? qualityValue, IUserExtendedInfos user, ILanguage language) {
        try {
            Logger.Info($"setting new value : {qualityValue} to association (id:{associationId}");

            AssociationInstance association = _associationInstanceService.GetById(associationId, false, false);
            // The exception thrown here is caught by the handler below, so an unknown id is only
            // logged and nothing is saved.
            if (association == null) {
                throw new ArgumentNullException("associationInstance");
            }

            Field field = _fieldService.GetFieldByName("QualityValue", association.AssociationDefinition, false, false);
            // The context is set before Create so that the new value is built under this language
            // and user.
            _fieldValueFactory.SetContext(language, user);
            var newField = _fieldValueFactory.Create(association, field, qualityValue);
            // The new value is added, or replaces the existing one, under the navigation context's
            // user id, while tracking below uses the passed user's id.
            association.FieldValues.AddOrUpdate(newField, _navigationContextManager.UserId);

            association.ManageTrackingProperties(user.Id);
            _associationInstanceService.Save(association);
        }
        catch (Exception ex) {
            Logger.Error(ex, $"error while trying to update the quality value of association (id : {associationId})");
        }
    }

    public void DeleteEntry(long associationId) {
        try {
            Logger.Info($"trying to delete data quality association (id:{associationId}");
            // The current navigation user is passed as the acting user. A failed delete is logged
            // and not reported to the caller.
            _associationInstanceManagementService.DeleteAssociationInstance(associationId, _navigationContextManager.User, null);
        }
        catch (Exception ex) {
            Logger.Error(ex, $"error while trying to delete data quality association (id : {associationId})");
        }
    }
}
