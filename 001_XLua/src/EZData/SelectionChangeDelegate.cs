/*
 * Parameterless callback for selection changes; the new selection is not passed in.
 */
using UnityEngine;

namespace EZData
{
	public delegate void SelectionChangeDelegate();
}
