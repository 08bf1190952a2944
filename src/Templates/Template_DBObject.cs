using System;

namespace FenveLioRD._Module_._ModuleProject_
{
	/// <summary>
	/// Database object of _Name_.
	/// </summary>
	public class Db_Name_
	{
		public const string TableName = "_name_";

		public int Id { get; set; }
	}
}
