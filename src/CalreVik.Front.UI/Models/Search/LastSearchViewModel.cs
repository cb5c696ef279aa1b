/*
 * Records a past search as its text, a redirect URL and an optional search date.
 */
using System;

namespace CalreVik.Front.UI.Models.Search
{
    public class LastSearchViewModel
    {
        public string SearchText
        {
            get;
            set;
        }

        public String RedirectUrl
        {
            get;
            set;
        }

        public DateTime? SearchDate
        {
            get;
            set;
        }

    }
}
