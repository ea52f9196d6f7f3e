// The game's definitions namespace: the cut-scene scripts import it; the types they use from it (MovieType) are
// declared at the top level.
namespace MyGameDefine
{
}
