/*
 * Model for a metadata preview that holds no data of its own.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.Front.BLL.MVC.Models;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Models.Search
{
    public class MetadataPreviewViewModel
	{
		public MetadataPreviewViewModel()
		{

		}

	}
}
