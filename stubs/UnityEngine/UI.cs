// Stand-in for Unity's UI namespace: the scripts name it in using lines and use none of its classes.
namespace UnityEngine.UI
{
}
