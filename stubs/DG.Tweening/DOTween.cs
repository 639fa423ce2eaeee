// Replaces the DOTween plugin's namespace DG.Tweening (only `using DG.Tweening;` appears in src, nothing is called); a plain stand-in.
namespace DG.Tweening
{
    /// <summary>Placeholder so the namespace exists; the game calls nothing in it.</summary>
    public static class DOTween
    {
    }
}
