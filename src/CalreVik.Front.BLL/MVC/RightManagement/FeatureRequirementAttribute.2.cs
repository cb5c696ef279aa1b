/*
 * Attribute applying FeatureRequirementFilter with the feature's internal name; the other
 * constructor arguments come from dependency injection.
 */
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.BLL.MVC.RightManagement
{
    public class FeatureRequirementAttribute : TypeFilterAttribute
    {
        public FeatureRequirementAttribute(string featureName) : base(typeof(FeatureRequirementFilter))
        {
            Arguments = new object[] { featureName };
        }
    }
}
