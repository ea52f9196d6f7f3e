/*
 * Contract for objects notified through a single parameterless OnContextChange call.
 */
using UnityEngine;

namespace EZData
{
	public interface IBinding
	{
		void OnContextChange();
	}
}
