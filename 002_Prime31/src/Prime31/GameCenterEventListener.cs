/*
 * Declares a Unity component in the Prime31 namespace that adds no members beyond MonoBehaviour.
 */
using UnityEngine;


namespace Prime31
{
	public class GameCenterEventListener : MonoBehaviour
	{
	}
}
