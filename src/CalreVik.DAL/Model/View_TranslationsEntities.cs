/*
 * Flat row shape for entity translations. Each row, identified by RowID, carries a group key, an
 * optional element id, a path, labels, and a language name and order.
 */
namespace CalreVik.DAL.Model
{
	public class View_TranslationsEntities
    {
		public long RowID{ get; set; }
		public string TranslationGroupKey{ get; set; }
		public long? ElementId{ get; set; }
		public string TranslationPath{ get; set; }
		public string MainLabel{ get; set; }
		public string LongLabel{ get; set; }
		public string Description{ get; set; }
		public string Tooltip{ get; set; }
		public string Language_name{ get; set; }
		public int? Language_order{ get; set; }
		
	}

}
