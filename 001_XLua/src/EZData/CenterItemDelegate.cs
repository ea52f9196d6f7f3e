/*
 * Void callback signature taking an item position and a float delay.
 */
using UnityEngine;

namespace EZData
{
	public delegate void CenterItemDelegate(int position, float delay);
}
