using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Tests _Name_.
	/// </summary>
	public class _Name_
	{
		public void Test()
		{
		}
	}
}
