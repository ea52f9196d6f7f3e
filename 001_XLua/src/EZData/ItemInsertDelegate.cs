/*
 * Callback receiving the insertion position and the Context object inserted there.
 */
using UnityEngine;

namespace EZData
{
	public delegate void ItemInsertDelegate(int position, Context insertedItem);
}
