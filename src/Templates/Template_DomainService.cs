using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	public interface I_Name_DomainService
	{
	}

	/// <summary>
	/// Domain service _Name_.
	/// </summary>
	public class _Name_DomainService : I_Name_DomainService
	{
	}
}
