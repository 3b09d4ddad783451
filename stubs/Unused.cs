// Stand-ins for namespaces that the scripts import and never use: DOTween, XInputDotNetPure,
// SelderiaLib, Unity Monetization and Unity Video.
namespace DG.Tweening
{
}

namespace XInputDotNetPure
{
}

namespace SelderiaLib
{
}

namespace UnityEngine.Monetization
{
}

namespace UnityEngine.Video
{
}
