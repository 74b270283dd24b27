// Stand-in for DOTween (DG.Tweening): Frog.cs imports the namespace and calls nothing in it.
namespace DG.Tweening
{
}
