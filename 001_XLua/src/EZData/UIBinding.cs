/*
 * Contract with one parameterless method, SetUIComponnent, that implementers provide.
 */
using UnityEngine;

namespace EZData
{
	public interface UIBinding
	{
		void SetUIComponnent();
	}
}
