using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Domain object _Name_.
	/// </summary>
	public class _Name_
	{
		public const string TypeName = "_name_";

		public int Id { get; set; }
	}
}
