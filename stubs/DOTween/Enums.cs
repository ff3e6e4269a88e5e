// Stand-in for DOTween's (DG.Tweening) enums and callback delegates: Ease, UpdateType, TweenCallback, DOGetter/DOSetter.
namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, Linear, OutQuad, InOutBounce }

    public enum UpdateType { Normal }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}
