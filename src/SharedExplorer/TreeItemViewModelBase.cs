using ContentExplorer;
using ContentExplorer.Content.Model;
using System.Windows.Input;

namespace SharedExplorer
{
	/// <summary>
	/// Common base of the file and folder nodes of the tree.
	/// </summary>
	public abstract class TreeItemViewModelBase : NotificationObject
	{
		private bool m_isPrimarySelected;
		private bool m_isSecondarySelected;

		/// <summary>
		/// The tree's selection. An item that loses it while Ctrl is held stays selected as a secondary item.
		/// </summary>
		public bool IsPrimarySelected
		{
			get => m_isPrimarySelected;
			set
			{
				if (m_isPrimarySelected && !value && IsControlKeyDown())
				{
					IsSecondarySelected = true;
				}

				SetAndRaise(ref m_isPrimarySelected, value);
				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		/// <summary>
		/// Further items of a Ctrl multi-selection.
		/// </summary>
		public bool IsSecondarySelected
		{
			get => m_isSecondarySelected;
			set
			{
				SetAndRaise(ref m_isSecondarySelected, value);
				RaisePropertyChanged(nameof(IsSelected));
			}
		}

		public bool IsSelected => IsPrimarySelected || IsSecondarySelected;

		public abstract string TypeDisplayName { get; }
		public abstract string DisplayName { get; }

		public ContextMenuItemTypeCollection ContextMenuItemCollection { get; } = new ContextMenuItemTypeCollection();

		/// <summary>
		/// Expands every group above the item so that it comes into view.
		/// </summary>
		public abstract void Show();

		protected static void ExpandUpwards(IGroupResult group)
		{
			for (; group != null; group = group.Parent)
			{
				if (group is TreeDirectoryItemViewModel directory)
				{
					directory.IsExpanded = true;
				}
			}
		}

		private static bool IsControlKeyDown()
		{
			return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
		}
	}
}
