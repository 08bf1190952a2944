/*
 * Declares a repository class whose GetAll method returns an enumerable sequence of objects.
 */
using System;
using System.Collections.Generic;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Repository _Name_.
	/// </summary>
	public class _Name_Repository
	{
		public IEnumerable<object> GetAll()
		{
			throw new NotImplementedException();
		}
	}
}
