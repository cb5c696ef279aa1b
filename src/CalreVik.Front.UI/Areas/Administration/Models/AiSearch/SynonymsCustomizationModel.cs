/*
 * Adds no members; everything comes from CalreVikViewModelBase.
 */
using CalreVik.Front.BLL.MVC.Models;
using System.ComponentModel.DataAnnotations;

namespace CalreVik.Front.UI.Areas.Administration.Models.AiSearch
{
	public class SynonymsCustomizationModel : CalreVikViewModelBase
	{

	}
}
