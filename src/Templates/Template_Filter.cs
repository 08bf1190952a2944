/*
 * Declares a filter class with an IsMatch predicate over any object.
 */
using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Filter _Name_.
	/// </summary>
	public class _Name_
	{
		public bool IsMatch(object item)
		{
			throw new NotImplementedException();
		}
	}
}
