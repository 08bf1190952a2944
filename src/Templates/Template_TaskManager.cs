using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Task manager _Name_.
	/// </summary>
	public class _Name_TaskManager
	{
		public void Execute()
		{
			throw new NotImplementedException();
		}
	}
}
