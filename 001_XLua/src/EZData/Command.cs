/*
 * Parameterless void callback type; matching methods can be assigned or combined with +=.
 */
using UnityEngine;

namespace EZData
{
	public delegate void Command();
}
