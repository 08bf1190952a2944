/*
 * Declares an empty application service interface and a class implementing it with a parameterless
 * constructor.
 */
using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	public interface I_Name_ApplicationService
	{
	}

	/// <summary>
	/// Application service _Name_.
	/// </summary>
	public class _Name_ApplicationService : I_Name_ApplicationService
	{
		public _Name_ApplicationService()
		{
		}
	}
}
