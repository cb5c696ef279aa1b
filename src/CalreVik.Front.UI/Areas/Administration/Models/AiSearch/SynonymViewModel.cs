/*
 * Edit model for a synonym: LoadSynonym copies an entity's id, label, description, applied flag
 * and values, and the annotations validate Name and Values.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.Globalization.DataAnnotations;
using CalreVik.Contracts;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.AiSearch
{
	public class SynonymViewModel
	{
		#region Constructor

		public SynonymViewModel()
		{
		}

		#endregion

		#region Public Properties

		public long? Id { get; set; }

		[UIHint("TextBoxEditor")]
		[LocalizedRequired("UI.Administration.SynonymsAction", "requiredNameErrorMessage")]
		[LocalizedRegularExpression(@".*\S+.*", "UI.Administration.SynonymsAction", "requiredNameErrorMessage")]
		public string Name { get; set; }

		public string Description { get; set; }

		[UIHint("SynonymApplicationSwitch")]
		public bool Applied { get; set; }

		[UIHint("TextBoxEditor")]
		[LocalizedRequired("UI.Administration.SynonymsAction", "requiredValuesErrorMessage")]
		[LocalizedRegularExpression(@".*[A-Za-z0-9]+.*", "UI.Administration.SynonymsAction", "requiredValuesErrorMessage")]
		public string Values { get; set; }

		#endregion



		#region Public Methods

		public void LoadSynonym(Synonym synonym)
		{
			// A missing entity id becomes 0 here rather than staying null.
			Id = synonym.Id.GetValueOrDefault();
			Name = synonym.GetLabel();
			Description = synonym.GetDescription();
			Applied = synonym.Applied;
			Values = synonym.Values;
		}

		#endregion
	}
}
