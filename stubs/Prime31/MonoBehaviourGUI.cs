// Stand-in for Prime31's MonoBehaviourGUI, the base of its demo GUI scripts: a plain MonoBehaviour.
using UnityEngine;

namespace Prime31
{
    public class MonoBehaviourGUI : MonoBehaviour
    {
    }
}
