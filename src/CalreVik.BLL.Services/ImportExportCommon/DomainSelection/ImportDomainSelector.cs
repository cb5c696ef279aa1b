using System.Data;
using System.Linq;
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.ExecutionMessages;

namespace CalreVik.BLL.Services.ImportExportCommon.DomainSelection
{
	internal class ImportDomainSelector : IImportDomainSelector
	{
		private readonly IDomainService _domainService;

		public ImportDomainSelector(IDomainService domainService)
		{
			_domainService = domainService;
		}

		/// <summary> Finds the Domain specified on the DataRow. If not set, will use the default domain</summary>
		/// <param name="row">The import data row</param>
		/// <param name="defaultDomain">The default domain</param>
		/// <param name="language">The language used for the import. Needed to search the domain using its label</param>
		/// <param name="columnKeyForDomainSearch">Defaults to 'MetadataImport_DomainName'</param>
		/// <returns></returns>
		public ImportDomainSelection GetDomainForRow(DataRow row, IDomain defaultDomain, ILanguage language, string columnKeyForDomainSearch = "MetadataImport_DomainName")
		{
			string rowDomainString;

			var importDomainSelection = new ImportDomainSelection();
			IDomain domain = null;

			// A missing column and a blank cell both fall back to the default domain.
			if (row.Table.Columns.Contains(columnKeyForDomainSearch) &&
				!string.IsNullOrWhiteSpace(row[columnKeyForDomainSearch].ToString()))
			{
				rowDomainString = row[columnKeyForDomainSearch].ToString();
				// A domain matches by internal name or by its label in the import language, so one
				// name can hit several domains.
				var rowDomains = _domainService.GetAll()
									.Where(d => d.InternalName == rowDomainString ||
												d.GetLabel(language) == rowDomainString)
									.ToList();

				// With several matches Domain stays null while the selection is still returned
				// with its warning.
				if (rowDomains.Count > 1)
				{
					importDomainSelection.Result = DomainSelectionResult.TooManyCandidates;
					importDomainSelection.Messages.Add(new FileImportMessage(MessageLevelEnum.Warning,	"More than one domain found with name : " + rowDomainString));
				}
				else if (!rowDomains.Any())
				{
					importDomainSelection.Result = DomainSelectionResult.UnknownName;
					importDomainSelection.Messages.Add(new FileImportMessage(MessageLevelEnum.Warning,	"Unknown domain name : " + rowDomainString));
					// An unknown name returns the selection with Domain left null, so the warning added
					// just above reaches the caller.
					return importDomainSelection;
				}
				else
				{
					importDomainSelection.Result = DomainSelectionResult.SpecifiedOnRow;
					// Exactly one match exists here, so SingleOrDefault cannot throw.
					domain = rowDomains.SingleOrDefault();
				}
			}
			else
			{
				importDomainSelection.Result = DomainSelectionResult.UsedDefault;
				domain = defaultDomain;
			}

			importDomainSelection.Domain = domain;
			return importDomainSelection;
		}
	}
}
