using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Server card view model behavior extension _Name_.
	/// </summary>
	public class _Name_CardViewModelExtension
	{
		public void OnInitialize(object cardViewModel)
		{
			throw new NotImplementedException();
		}
	}
}
