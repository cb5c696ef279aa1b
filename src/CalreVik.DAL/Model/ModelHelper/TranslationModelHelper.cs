/*
 * Caches the maximum lengths of three columns: the translation group key, the translation item
 * string key and the main label. Each length is fetched from the model helper the first time it is
 * requested.
 */
namespace CalreVik.DAL.Model.ModelHelper
{
    public class TranslationModelHelper
    {
		/// <summary>
		/// Each field stays null until its getter first runs. A null lookup result is not cached,
		/// so that lookup runs again on every later call.
		/// </summary>
		private int? _maxItemLength;
		private int? _maxGroupLength;
		private int? _maxLabelLength;
	    private readonly ICalreVikModelHelper _calreVikModelHelper;

	    public TranslationModelHelper(ICalreVikModelHelper calreVikModelHelper)
	    {
		    _calreVikModelHelper = calreVikModelHelper;
	    }

        public int? GetMaxGroupLength()
		{
			return _maxGroupLength ?? (_maxGroupLength = _calreVikModelHelper.GetMaxLength<TranslationGroupsRecord>(t=> t.TranslationGroupKey));
		}
		public int? GetMaxItemLength()
        {
	        return _maxItemLength ?? (_maxItemLength = _calreVikModelHelper.GetMaxLength<TranslationItemsRecord>(t => t.ElementStringKey));
        }
		public int? GetMaxLabelLength()
		{
	        return _maxLabelLength ?? (_maxLabelLength = _calreVikModelHelper.GetMaxLength<TranslationLabelsRecord>(t=> t.MainLabel));
        }
    }
}
