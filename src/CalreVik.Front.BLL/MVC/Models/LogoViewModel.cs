/*
 * Carries the logo image files uploaded through a form post.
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
