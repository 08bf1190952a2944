/*
 * Declares a background process class whose single Run method receives a CancellationToken from
 * its caller.
 */
using System;
using System.Threading;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Background process _Name_.
	/// </summary>
	public class _Name_BackgroundProcess
	{
		public void Run(CancellationToken cancellationToken)
		{
			throw new NotImplementedException();
		}
	}
}
