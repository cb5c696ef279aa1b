namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    /// <summary>
    /// Seeds the shared labels and notifications that the views and the profile controller ask for
    /// and no other step holds: the unsubscribe button and
    /// the notifications of the removal of all the user's subscriptions.
    /// </summary>
    private void GenericViewLabels()
    {
      var labels = GetOrCreateGroup ("Generic.Labels", "All common fields", _keyedElementsType, true);
      var unsubscribe = GetOrCreateItem (labels, "unsubscribe", "unsubscribe");

      var notifications = GetOrCreateGroup ("Generic.Notifications", "All common notifications", _keyedElementsType);
      var unsubscriptionSuccess = GetOrCreateItem (notifications, "unsubscriptionSuccess", "unsubscriptionSuccess");
      var unsubscriptionError = GetOrCreateItem (notifications, "unsubscriptionError", "unsubscriptionError");

      GetOrCreateLabel (unsubscribe, _french, "Se désabonner");
      GetOrCreateLabel (unsubscriptionSuccess, _french, "Vos abonnements ont été supprimés");
      GetOrCreateLabel (unsubscriptionError, _french, "Une erreur est survenue lors de la suppression de vos abonnements");

      GetOrCreateLabel (unsubscribe, _english, "Unsubscribe");
      GetOrCreateLabel (unsubscriptionSuccess, _english, "Your subscriptions have been removed");
      GetOrCreateLabel (unsubscriptionError, _english, "An error occurred while removing your subscriptions");
    }
  }
}
