// Stand-in for PureMVC's interfaces namespace: Level3 names it in a using and uses nothing from it, so it only has to
// exist.
namespace PureMVC.Interfaces
{
}
