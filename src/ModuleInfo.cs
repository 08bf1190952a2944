using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

namespace ContentExplorer
{
	/// <summary>
	///     Current module (ACU, ACP or whatever) information, e.g. path, name etc.
	/// </summary>
	public class ModuleInfo
	{
		/// <summary>
		///     Absolute* module path of the current module,
		///     for example "root/Module/Infrastructure/Src/Specifications" or
		///     "root/AC/Modules/Infrastructure/Src/Specifications"
		///
		///     This value is used to pair commands with files, so make sure that if several
		///     files are paired to a single command (as with
		///     <see cref="FenveLioCommandType.GenerateParameters" /> for example), this
		///     value is unique to that module.
		///
		///		*Absolute - as-in, doesn't include special AC Source/Content etc. directory prefixes
		/// </summary>
		public string ModuleStructure { get; }

		/// <summary>
		/// Module as it appears on the file system (FenveLioRD/Module/OR, AC/Modules/OR and such...)
		/// </summary>
		public string ModulePath { get; }

		/// <summary>
		///     Module name, e.g. "AWP" or "Basic Domains"
		/// </summary>
		public string ModuleName => ModuleStructure.Split(subModuleSeparator).Last();

		/// <summary>
		///     Returns the module structure's first part, in other words String == String.Join(Path.DirectorySeparator,
		///     MainModuleName, ModuleStructure)
		///     Example: If the structure is "AWP\Screens\SchedulerShared"^*, the value will be "AWP".
		///     If the structure is "Terminology", the value will be "Terminology".
		///		* If this were ACU with relative path (File => Json\Modules), this property
		///     would have been equal to "Screens\SchedulerShared".
		///		This property was originally added to take care of the weird structure in ACU, in which
		///     the structure is SCREENS/AWP/MODULEX and such while in other projects it's just module/modulex...
		///
		/// </summary>
		public string MainModule => ModuleStructure.Split(subModuleSeparator).First();

		/// <summary>
		/// Project name as it appears in the solution.
		/// </summary>
		public string ModuleProject { get; }

		/// <summary>
		/// Whether module is part of legacy project.
		/// </summary>
		public bool IsLegacy { get; }

		/// <summary>
		///     Separator between the different module names (if they're more than 1 level).
		///     For example: "AWP\Screen\Scheduler"
		///     Ideally, you shouldn't know this. The <see cref="ModuleStructure" /> property should
		///     handle it.
		/// </summary>
		readonly char subModuleSeparator = Path.DirectorySeparatorChar;

		static readonly string[] m_moduleFolderNames = { "Module", "Modules" };

		ModuleInfo(string modulePath, string moduleStructure, string moduleProject)
		{
			ModulePath = modulePath;
			ModuleStructure = moduleStructure;
			ModuleProject = moduleProject;

			if (!ModulePath.Contains($"{Path.DirectorySeparatorChar}Module{Path.DirectorySeparatorChar}"))
			{
				IsLegacy = true;
			}
		}

		/// <summary>
		/// Creates the module information for a file path.
		/// </summary>
		/// <param name="filePath">File path that contains exactly one "FenveLioRD\Module\" or "FenveLioRD\Modules\" part</param>
		/// <param name="directoryToIgnore">Directory name left out of the module structure</param>
		/// <returns>Module information, or null if the path contains no module folder or no project folder below its module</returns>
		public static ModuleInfo Create(string filePath, string directoryToIgnore = "Content")
		{
			var moduleFolderNames = m_moduleFolderNames.Select(module => $"{Path.Combine("FenveLioRD", module)}{Path.DirectorySeparatorChar}").ToArray();

			var fileDirContents = filePath.SplitKeepDelimiter(moduleFolderNames);

			if (fileDirContents.Length < 3)
			{
				return null;
			}

			if (fileDirContents.Length > 3)
			{
				throw new NotSupportedException($"Path must contain only one part of \"{string.Join("; ", moduleFolderNames)}\". Path: {filePath}");
			}

			var projDir = fileDirContents[2];
			var nonRelevantParts = projDir.Split(new[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries).ToList();
			if (nonRelevantParts.Count < 2)
			{
				return null;
			}

			string moduleProject = nonRelevantParts[1];
			nonRelevantParts.RemoveAt(1);

			nonRelevantParts.Remove(directoryToIgnore); // This happens mainly in move/copy/rename

			projDir = Path.Combine(nonRelevantParts.ToArray());
			return new ModuleInfo(Path.Combine(fileDirContents[0], fileDirContents[1], nonRelevantParts[0]),
								  projDir,
								  moduleProject);
		}

		public override string ToString()
		{
			var moduleParts = ModuleStructure.Split(subModuleSeparator);
			return string.Join("-", moduleParts);
		}
	}
}
