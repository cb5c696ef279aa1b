/*
 * Numeric codes for functional errors. The first nine are set explicitly in steps of ten, from 10
 * to 90.
 */
namespace CalreVik.Framework.Exceptions.Functional
{
    public enum FunctionalExceptionCodesEnum
    {
        DataValidationError = 10,
        InvalidValue = 20,
        NullOrEmptyValue = 30,
        UserRightsError = 40,
        FieldOperationError = 50,
        SecurityIssue = 60,
        LincenceExpired = 70,
        ValueListSelectionOverflow = 80,
        InvalidValueListChoice = 90,

        // Codes used by the callers across the solution, from 100 on.
        AttemptToDownloadANonAttachedFile = 100,
        /// <summary>
        /// Members without a value continue by one from the previous member: 101 here, up to 109
        /// for UserNotFoundInSession.
        /// </summary>
        ConnectivityConnectorNotFound,
        DataQuality,
        FileIsNotALogFile,
        InvalidFormat,
        InvalidRequest,
        LogDirectoryEmptyInSettings,
        MenuLoadingException,
        TransitionNotAllowed,
        UserNotFoundInSession


    }
}
