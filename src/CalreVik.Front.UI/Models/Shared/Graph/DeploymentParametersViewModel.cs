/*
 * Holds graph deployment settings as public fields. They stay null or 0 until Load copies the
 * GraphConsts values and sets LimitChildren to 20.
 */
using CalreVik.Contracts.Constants.Graph;

namespace CalreVik.Front.UI.Models.Shared.Graph
{

	public class DeploymentParametersViewModel
	{
		public int? DefaultDeployment;
		public int? DeploymentOnClick;
		public short LimitChildren;

		public void Load()
		{
			DefaultDeployment = GraphConsts.DefaultDeployment;
			DeploymentOnClick = GraphConsts.DeploymentOnClick;
			LimitChildren = 20;
		}
	}
}
