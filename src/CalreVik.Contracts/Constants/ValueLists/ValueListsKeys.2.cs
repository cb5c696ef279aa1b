/*
 * Value list keys. Casing is mixed: responsibleList and durationList are in lower camel case.
 * Duration's value also differs from its field name, so the field name can't stand in for the key.
 */
namespace CalreVik.Contracts.Constants.ValueLists
{
    public class ValueListsKeys
    {
        public const string ResponsibleList = "responsibleList";
        public const string ThresholdType = "ThresholdType";

        #region Adjust
        public const string State = "State";
        public const string Prioritization = "Prioritization";
        public const string SecurityMeasure = "SecurityMeasure";
        public const string Risk = "Risk";
        public const string Duration = "durationList";
        #endregion

        #region GDPR
        public const string ProjectStep = "ProjectStep";
        #endregion

        #region SdpData
        public const string CategoryOrFunction = "CategoryOrFunction";
        #endregion
    }
}
