namespace CalreVik.Front.UI.Areas.PersonalSpace.Models.UserFavorites
{
    /// <summary>
    /// One icon of a favourite's row: the image path and the label shown as its tooltip.
    /// </summary>
    public class PictoViewModel
    {
        public string Label { get; set; }
        public string Icon { get; set; }
    }
}
