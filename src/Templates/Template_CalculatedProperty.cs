/*
 * Declares a calculated property class that names its property and computes a value from an entity
 * object.
 */
using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Calculated property _Property_.
	/// </summary>
	public class _Name_
	{
		public string PropertyName => "_Property_";

		public object Calculate(object entity)
		{
			throw new NotImplementedException();
		}
	}
}
