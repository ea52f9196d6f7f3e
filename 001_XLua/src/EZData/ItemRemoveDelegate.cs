/*
 * Callback receiving only the position of a removed item; the item itself is not passed.
 */
using UnityEngine;

namespace EZData
{
	public delegate void ItemRemoveDelegate(int position);
}
