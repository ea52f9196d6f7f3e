/*
 * Declares a Prime31 subclass of MonoBehaviourGUI that adds no fields or methods of its own.
 */
using UnityEngine;


namespace Prime31
{
	public class GameCenterGUIManager : MonoBehaviourGUI
	{
	}
}
