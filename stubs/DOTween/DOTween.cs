// Stand-in for the DOTween library's namespace: a script imports it without using any of its members.
namespace DG.Tweening
{
}
