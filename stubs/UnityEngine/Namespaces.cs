// Stand-in for the namespaces that the scripts only name in `using`: the input manager (TeamUtility.IO),
// the touch controls (CnControls), the standard image effects and Unity Ads. Nothing in them is called.
namespace TeamUtility.IO { internal class Unused { } }
namespace CnControls { internal class Unused { } }
namespace UnityStandardAssets.ImageEffects { internal class Unused { } }
namespace UnityEngine.Advertisements { internal class Unused { } }
