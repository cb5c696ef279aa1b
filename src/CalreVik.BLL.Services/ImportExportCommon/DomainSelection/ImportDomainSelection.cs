/*
 * Holds the domain chosen for one import row, the warnings raised while choosing it, and the
 * selection outcome.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.BLL.Services.ImportExportCommon.DomainSelection
{
    public class ImportDomainSelection
    {
		public ImportDomainSelection()
		{
			Messages = new MessageList();
		}

		public IDomain Domain { get; set; }
		public IMessageList Messages { get; }

		/// <summary>
		/// A result whose numeric value is below zero counts as an error.
		/// </summary>
		public bool IsInError => ((int)Result) < 0;
		public bool UsedDefaultDomain => Result == DomainSelectionResult.UsedDefault;
		public DomainSelectionResult Result { get; set; }
	}
}
