// Stand-in for DOTween (DG.Tweening): the scripts only import its namespaces, so plain placeholder types.
namespace DG.Tweening
{
    public static class DOTween { }
}

namespace DG.Tweening.Core
{
    public class TweenerCore { }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }
}
