/*
 * Parameterless callback for clearing items; no count or items are passed.
 */
using UnityEngine;

namespace EZData
{
	public delegate void ItemsClearDelegate();
}
