using ContentExplorer;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace SharedExplorer
{
	/// <summary>
	/// Folder node of the tree. One node stands for every real folder of the same content path, in all modules.
	/// </summary>
	public abstract class TreeDirectoryItemViewModel : TreeItemViewModelBase, IDirectoryInfoCollection, IGroupResult
	{
		private bool m_isExpanded;
		private string m_tooltipText;

		public List<ContentDirectoryInfo> ContentDirectories { get; } = new List<ContentDirectoryInfo>();

		public object Key { get; set; }
		public IGroupResult Parent { get; set; }
		public abstract IEnumerable<object> AllItems { get; }

		public string Name => Key?.ToString();
		public override string DisplayName => Name;
		public override string TypeDisplayName => "Folder";

		/// <summary>
		/// Preferred by the name comparer when set.
		/// </summary>
		public string ExplicitGroupIdentifier { get; set; }

		/// <summary>
		/// Path of each linked folder from the "FenveLioRD" folder down.
		/// </summary>
		public IEnumerable<string> RelativePathsWithRoot => ContentDirectories.Select(x => x.FullName.Split(new[] { "FenveLioRD" }, System.StringSplitOptions.RemoveEmptyEntries).Last());

		public bool IsExpanded
		{
			get => m_isExpanded;
			set => SetAndRaise(ref m_isExpanded, value);
		}

		/// <summary>
		/// Sets the expanded state without raising, so that a change of the whole tree raises once.
		/// </summary>
		public bool IsExpandedNoRaise
		{
			get => m_isExpanded;
			set => m_isExpanded = value;
		}

		public string TooltipText
		{
			get => m_tooltipText;
			set => SetAndRaise(ref m_tooltipText, value);
		}

		public ICommand RenameDirectoryCommand { get; set; }

		public override void Show()
		{
			ExpandUpwards(Parent);
		}
	}

	public class TreeDirectoryItemViewModel<T> : TreeDirectoryItemViewModel, IGroupResult<T>
	{
		public List<T> Items { get; set; } = new List<T>();
		public List<IGroupResult> SubGroups { get; set; } = new List<IGroupResult>();

		public override IEnumerable<object> AllItems => SubGroups.Cast<object>().Concat(Items.Cast<object>());
	}
}
