namespace CalreVik.DAL.Migrations.Seeding.Translations
{
  public partial class TranslationsSeeding : TranslationSeedingBase
  {
    /// <summary>
    /// Seeds the shared labels that the views and the profile controller ask for
    /// and no other step holds: the subscribe and unsubscribe buttons, the choices of the subscribe
    /// drop-down of a metadata page and the grid's Excel export button.
    /// </summary>
    private void GenericViewLabels()
    {
      var labels = GetOrCreateGroup ("Generic.Labels", "All common fields", _keyedElementsType, true);
      var unsubscribe = GetOrCreateItem (labels, "unsubscribe", "unsubscribe");
      var subscribe = GetOrCreateItem (labels, "subscribe", "subscribe");
      var excel = GetOrCreateItem (labels, "Excel", "Excel export button");

      var subscription = GetOrCreateGroup ("Subscription", "Subscription to a metadata", _keyedElementsType, true);
      var cards = GetOrCreateItem (subscription, "labelCardsForDropdown", "Subscribe to the metadata only");
      var cardsAndChildren = GetOrCreateItem (subscription, "labelCardsAndChildrenForDropdown", "Subscribe to the metadata and its children");

      GetOrCreateLabel (unsubscribe, _french, "Se désabonner");
      GetOrCreateLabel (subscribe, _french, "S'abonner");
      GetOrCreateLabel (excel, _french, "Excel");
      GetOrCreateLabel (cards, _french, "Cette fiche");
      GetOrCreateLabel (cardsAndChildren, _french, "Cette fiche et ses enfants");

      GetOrCreateLabel (unsubscribe, _english, "Unsubscribe");
      GetOrCreateLabel (subscribe, _english, "Subscribe");
      GetOrCreateLabel (excel, _english, "Excel");
      GetOrCreateLabel (cards, _english, "This sheet");
      GetOrCreateLabel (cardsAndChildren, _english, "This sheet and its children");
    }
  }
}
