// Stand-in for NGUI's AnimationOrTween namespace: the play direction of ActiveAnimation.
namespace AnimationOrTween
{
    public enum Direction
    {
        Forward,
    }
}
