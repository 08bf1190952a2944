/*
 * Declares a request handler whose Handle method returns an instance of the response class
 * declared alongside it.
 */
using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Handler of _NameSuffix_ _Name_.
	/// </summary>
	public class _Name__NameSuffix_Handler
	{
		public _Name__NameSuffix_Response Handle(object request)
		{
			throw new NotImplementedException();
		}
	}

	public class _Name__NameSuffix_Response
	{
	}
}
