using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// _NameSuffix_ _Name_.
	/// </summary>
	public class _Name__NameSuffix_
	{
	}
}
