/*
 * Bindable state for a go-to search window: the search text, a completion flag, the module choices
 * and the filtered result items. It holds no search logic itself; every setter passes its backing
 * field to SetAndRaise, so other code fills these values.
 */
#region

using System.Collections.ObjectModel;
using ContentExplorer.Content.Model;

#endregion

namespace ContentExplorer.ViewModel;

public class GoToWindowViewModel : NotificationObject
{
    private bool _isSearchCompleted = false;
    private ObservableCollection<Item> m_filteredItems = new();

    /// <summary>
    /// Replacing the whole collection goes through SetAndRaise, while adding or removing items
    /// inside it is reported by ObservableCollection's own change events.
    /// </summary>
    public ObservableCollection<Item> FilteredItems
    {
        get => m_filteredItems;
        set => SetAndRaise(ref m_filteredItems, value);
    }

    private ObservableCollection<SelectableObjComboBox> moduleOptions = new();

    public ObservableCollection<SelectableObjComboBox> ModuleOptions
    {
        get => moduleOptions;
        set => SetAndRaise(ref moduleOptions, value);
    }

    private string _searchText = string.Empty;

    public string SearchText
    {
        get => _searchText;
        set => SetAndRaise(ref _searchText, value);
    }

    public bool IsSearchCompleted
    {
        get => _isSearchCompleted;
        set => SetAndRaise(ref _isSearchCompleted, value);
    }
}
