/*
 * Declares a validator class pairing a fixed error message with a Validate method over any object
 * value.
 */
using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Custom validator _Name_.
	/// </summary>
	public class _Name_
	{
		public string ErrorMessage => "_Name_ validation failed";

		public bool Validate(object value)
		{
			throw new NotImplementedException();
		}
	}
}
