/*
 * Parameterless callback; listeners are not told which property changed or its new value.
 */
using UnityEngine;

namespace EZData
{
	public delegate void NotifyPropertyChanged();
}
