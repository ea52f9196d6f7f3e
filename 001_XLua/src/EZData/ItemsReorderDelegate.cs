/*
 * Callback receiving an item's old and new positions when it is moved.
 */
using UnityEngine;

namespace EZData
{
	public delegate void ItemsReorderDelegate(int oldPosition, int newPosition);
}
