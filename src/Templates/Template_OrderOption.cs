using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Order option _Name_.
	/// </summary>
	public class _Name_OrderOption
	{
		public int Compare(object x, object y)
		{
			throw new NotImplementedException();
		}
	}
}
