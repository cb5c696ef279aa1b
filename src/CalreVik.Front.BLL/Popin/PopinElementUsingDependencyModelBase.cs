/*
 * Holds a label and an optional link for a pop-in element; derived classes set both through Load,
 * and HaveLink is true only when Link is neither null nor empty.
 */
using System;

namespace CalreVik.Front.BLL.Popin;

public class PopinElementUsingDependencyModelBase
{
    #region Accesseurs publiques
    public string Label { get; set; }
    public string Link  { get; set; }
    public bool   HaveLink
    {
        get
        {
            return !String.IsNullOrEmpty(Link);
        }
    }
    #endregion

    protected void Load(string label, string link)
    {
        this.Label = label;
        this.Link  = link;
    }
}
