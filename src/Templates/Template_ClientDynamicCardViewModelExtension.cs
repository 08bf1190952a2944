using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Client dynamic card view model extension _Name_.
	/// </summary>
	public class _Name_CardViewModelExtension
	{
		public void OnLoaded(object cardViewModel)
		{
			throw new NotImplementedException();
		}
	}
}
