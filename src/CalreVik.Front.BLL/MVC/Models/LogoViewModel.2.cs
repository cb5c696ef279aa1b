/*
 * Binds uploaded logo files from a form post as a collection, which may be empty.
 */
using Microsoft.AspNetCore.Http;
using System.Collections.Generic;

namespace CalreVik.Front.BLL.MVC.Models
{

    public class LogoViewModel
    {
        public IEnumerable<IFormFile> LogoPicture { get; set; }
    }
}
