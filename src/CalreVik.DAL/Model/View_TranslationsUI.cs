/*
 * Flat row shape for user interface translations. Each row, identified by RowID, carries a group
 * key, an element string key, a path, labels, a language name and order, data annotation
 * parameters and a tag helper string.
 */
namespace CalreVik.DAL.Model
{
	public class View_TranslationsUI
    {
		public long RowID{ get; set; }
		public string TranslationGroupKey{ get; set; }
		public string ElementStringKey{ get; set; }
		public string TranslationPath{ get; set; }
		public string MainLabel{ get; set; }
		public string LongLabel{ get; set; }
		public string Description{ get; set; }
		public string Tooltip{ get; set; }
		public string Language_name{ get; set; }
		public int? Language_order{ get; set; }
		public string DataAnnotationParameters{ get; set; }
		public string TagHelper{ get; set; }
		
	}

}
