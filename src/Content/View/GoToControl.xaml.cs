/*
 * Runs a quick-open file search. Typed text is split into words, matched against a cached tree of
 * items, ranked and shown in a list, and the chosen file is previewed or opened through the DTE.
 * The host pushes data with UpdateData, which keeps only items whose files still exist and
 * refreshes a visible search. Every text change, module change or clear goes back through
 * SearchText_Changed, which debounces the work, then sets the view model's FilteredItems and
 * selects the first hit. A selection opens a provisional preview only while preview is toggled on;
 * Enter or a double click opens the file and closes the hosting window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ContentExplorer.Content.Constants;
using ContentExplorer.Content.Model;
using ContentExplorer.Helpers;
using ContentExplorer.ViewModel;
using EnvDTE;
using UserControl = System.Windows.Controls.UserControl;
using Window = System.Windows.Window;

namespace ContentExplorer.Content.View
{
    /// <summary>
    /// Interaction logic for GoToControl.xaml
    /// </summary>
    public partial class GoToControl : UserControl
    {
        /// <summary>
        /// Created once in the constructor and also set as DataContext. The search, the keys and
        /// the module filter all read and write this instance, not whatever DataContext currently
        /// holds.
        /// </summary>
        private readonly GoToWindowViewModel ViewModel;

        /// <summary>
        /// Starts false and is flipped by toolbar command GoToWindowToolbarEnum.Preview. While it
        /// is true, every selection change in the list opens the selected file as a provisional
        /// preview.
        /// </summary>
        public bool IsEnablePreviewSelected { get; set; }

        /// <summary>
        /// Gets or sets all items.
        /// </summary>
        /// <value>
        /// All items.
        /// </value>
        public ObservableCollection<Item> AllItems { get; set; } = new ObservableCollection<Item>();

        public Action<int> ToolBarMenuClickAction;
        /// <summary>
        /// Holds the pending search; StopTimer on it drops a search that has not yet run.
        /// </summary>
        private readonly DebounceDispatcher debounceTimer = new DebounceDispatcher();

        public GoToControl()
        {
            this.InitializeComponent();

            ToolBarMenuClickAction = ToolBarClick;

            IsEnablePreviewSelected = false;

            this.ViewModel = new GoToWindowViewModel();

            this.DataContext = ViewModel;
        }

        private void ToolBarClick(int cmdId)
        {
            // Only this command id is handled; any other id is ignored.
            if (cmdId == (int)GoToWindowToolbarEnum.Preview)
            {
                IsEnablePreviewSelected = !IsEnablePreviewSelected;
            }
        }

        public void UpdateData(ObservableCollection<Item> items = null, ObservableCollection<SelectableObjComboBox> modules = null)
        {
            // A null argument leaves the cached items unchanged, so modules can be refreshed on
            // their own.
            if (items != null)
            {
                // Most recent item that user could have modified, check existance of file!
                this.AllItems = new ObservableCollection<Item>(items.Where(x => File.Exists(x.Path)));
            }
           
            // Modules are stored on the ViewModel field; a null argument keeps the current
            // options.
            if (this.DataContext is GoToWindowViewModel && modules != null)
            {
                this.ViewModel.ModuleOptions = new ObservableCollection<SelectableObjComboBox>(modules);
            }

            // Text was already tipped, so now we are just ordering the most fresh data!
            if (this.IsVisible)
            {
                // Running the search again with the current text re-ranks it against the fresh
                // items; a hidden control skips this.
                SearchText_Changed(this.tbSearchText, EventArgs.Empty);
            }
        }

       private void ButtonClearAll_OnClick(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is GoToWindowViewModel viewModel)
            {
                // With every selection cleared, the next search skips module filtering and shows
                // matches from all modules.
                foreach (var opt in viewModel.ModuleOptions)
                {
                    opt.IsSelected = false;
                }

                SearchText_Changed(this.tbSearchText, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Called when [drop down modules closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnDropDownModulesClosed(object sender, RoutedEventArgs e)
        {
            // Closing the module drop-down runs the search again so the new module choice applies
            // at once.
            SearchText_Changed(this.tbSearchText, EventArgs.Empty);
        }

        public void ClearContent()
        {
            // FilteredItems is null while a search is pending, hence the null-conditional.
            this.ViewModel.FilteredItems?.Clear();
            this.tbSearchText.Text = string.Empty;
            this.ViewModel.SearchText = string.Empty;
        }

        private void SearchText_Changed(object sender, EventArgs args)
        {
            // Results are cleared first, so the list stays empty and IsSearchCompleted stays false
            // until the debounced search finishes. They stay that way when the text is too short.
            ViewModel.FilteredItems = null;
            ViewModel.IsSearchCompleted = false;

            var searchText = this.ViewModel.SearchText = this.tbSearchText.Text;

            // At least two characters are needed. For example, "g" alone searches nothing and the
            // else branch cancels any pending search.
            if (!string.IsNullOrWhiteSpace(searchText) && searchText.Length > 1)
            {
                // Splits on spaces and drops empty entries, so "go  ctrl " gives ["go", "ctrl"]
                // and no word is ever empty.
                var searchWords = searchText.Trim().Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);

                // The work runs after a 200 ms pause, at ApplicationIdle priority on the
                // dispatcher, so fast typing does not rank on every keystroke.
                debounceTimer.Debounce(200, p =>
                {
                    // There are two passes. The first matches and ranks by file name; the second
                    // matches and ranks by full path.
                    var orderByStrongMatch = SortCollection(SearchMethod(AllItems, searchWords), searchWords);
                    var orderByMediumMatch = SortCollection(SearchMethod(AllItems, searchWords, false), searchWords, false);

                    // The name-ranked list is the target that the path-ranked list is merged into,
                    // so name hits take the leading positions.
                    var union = orderByStrongMatch;
                    TreeHelper.UnionCollections(union, orderByMediumMatch);

                    // Apply modules filtering, do not block empty and loads of All Items because filtering is applied later.
                    if (ViewModel.ModuleOptions.Count > 0)
                    {
                        // When modules exist but none is selected, nothing is filtered.
                        if (ViewModel.ModuleOptions.Any(x => x.IsSelected))
                        {
                            union = TreeHelper.FilterByModules(union, ViewModel.ModuleOptions);
                        }
                    }

                    ViewModel.FilteredItems = union;
                    ViewModel.IsSearchCompleted = true;

                    // Selecting the first hit fires ListView_SelectionChanged, which previews it
                    // when preview is enabled.
                    if (ViewModel.FilteredItems.Count > 0)
                    {
                        var itemToSelect = ViewModel.FilteredItems[0];

                        if (itemToSelect != null)
                        {
                            this.FilteredDataList.SelectedItem = itemToSelect;
                        }
                    }

                    this.DataContext = ViewModel;
                }, null, DispatcherPriority.ApplicationIdle, null);
            }
            else
            {
                // Stops any pending search; the results stay cleared from the top of this method.
                debounceTimer.StopTimer();
            }
        }

        private static ObservableCollection<Item> SortCollection(IEnumerable<Item> collection, string[] searchWords, bool byFileName = true)
        {
            // List.Sort is not stable, so items with equal scores may change their relative order.
            // Example: the word "Control" scores "Controls" at 700/8 = 87 and "GoToControl" at
            // 700/11 = 63, so "Controls" sorts first.
            var list = collection.ToList();
            
            list.Sort((a, b) =>
             {
                    // By name, the extension is dropped before scoring, so "Foo.cs" scores as
                    // "Foo". By path, the whole path is the denominator, so long paths score low.
                    var textA = byFileName ? Path.GetFileNameWithoutExtension(a.Path) : a.Path;
                    var textB = byFileName ? Path.GetFileNameWithoutExtension(b.Path) : b.Path;

                    var scoreA = CalculateMatchScore(textA, searchWords);
                    var scoreB = CalculateMatchScore(textB, searchWords);

                    if (scoreA > scoreB)
                    {
                        return -1;
                    }

                    return scoreA < scoreB ? 1 : 0;
            });

            return new ObservableCollection<Item>(list);
        }
        
        /// <summary>
        /// Walks the item tree recursively and returns file items whose name (or path, when
        /// byFileName is false) contains every search word, in any order and ignoring case.
        /// Directories are descended into but never returned themselves.
        /// </summary>
        private static ObservableCollection<Item> SearchMethod(ObservableCollection<Item> items, string[] searchWords, bool byFileName = true)
        {
            var result = new ObservableCollection<Item>();

            string GetRegexExpression(IEnumerable<string> words)
            {
                // Each word becomes a lookahead anchored at the start. For example, ["go", "ctrl"]
                // gives "^(?=.*go)(?=.*ctrl)", so every word must occur somewhere. Regex.Escape
                // keeps dots and other symbols literal.
                var pattern = "^";

                foreach (var word in words)
                {
                    var escapedWord = Regex.Escape(word);
                    pattern += $"(?=.*{escapedWord})";
                }

                return pattern;
            }

            foreach (var item in items)
            {
                // ExpandedFileItem is tested before FileItem, so an ExpandedFileItem has its own
                // name checked and its child items searched as well.
                if (item is ExpandedFileItem expandedFileItem)
                {
                    if (Regex.IsMatch(byFileName ? expandedFileItem.Name : expandedFileItem.Path, GetRegexExpression(searchWords), RegexOptions.IgnoreCase))
                    {
                        result.Add(expandedFileItem);
                    }

                    if (expandedFileItem.Items?.Count > 0)
                    {
                        // Child matches are merged into the result after the parent's own match.
                        TreeHelper.UnionCollections(result, SearchMethod(expandedFileItem.Items, searchWords, byFileName));
                    }
                }
                else if (item is DirectoryItem directoryItem)
                {
                    if (directoryItem.Items?.Count > 0)
                    {
                        TreeHelper.UnionCollections(result, SearchMethod(directoryItem.Items, searchWords, byFileName));
                    }
                }
                else if (item is FileItem fileItem)
                {
                    if (Regex.IsMatch(byFileName ? fileItem.Name : fileItem.Path, GetRegexExpression(searchWords), RegexOptions.IgnoreCase))
                    {
                        result.Add(fileItem);
                    }
                }
            }

            return result;
        }

        private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sender is ListView view)
            {
                if (view.SelectedItem is FileItem fileItem && IsEnablePreviewSelected)
                {
                    var dte = VisualStudioServiceHandler.GetDte();

                    // The scope opens the file in the provisional preview tab. Leaving the using
                    // block ends the scope, so later opens are not provisional.
                    using (new Microsoft.VisualStudio.Shell.NewDocumentStateScope(
                               Microsoft.VisualStudio.Shell.Interop.__VSNEWDOCUMENTSTATE.NDS_Provisional,
                               Microsoft.VisualStudio.VSConstants.NewDocumentStateReason.SolutionExplorer))
                    {
                        dte.ItemOperations.OpenFile(fileItem.Path);
                    }
                }
            }
        }

        private void ListViewItem_MouseDbl(object sender, MouseButtonEventArgs e)
        {
            // The event is marked handled before any check, so the double click goes no further
            // even when nothing opens.
            e.Handled = true;

            // Identify views item@click and open the file
            if (sender is ListViewItem listViewItem)
            {
                if (listViewItem.DataContext is FileItem fileItem)
                {
                    // Only a selected row opens a file.
                    if (!listViewItem.IsSelected)
                        return;

                    var dte = VisualStudioServiceHandler.GetDte();
                    dte.ItemOperations.OpenFile(fileItem.Path);

                    // DataContext is cleared before the window closes, so the list's bindings let
                    // go of the view model.
                    this.DataContext = null;
                    var window = Window.GetWindow(this);

                    window?.Close();
                }
            }
        }

        private void GoToControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var window = Window.GetWindow(this);

            // Keys are ignored unless the hosting window exists and is active.
            if (window == null || !window.IsActive) return;

            switch (e.Key)
            {
                case Key.Enter:
                {
                    if (FilteredDataList.SelectedItem is FileItem fileItem)
                    {
                        var dte = VisualStudioServiceHandler.GetDte();
                        dte.ItemOperations.OpenFile(fileItem.Path);

                        this.DataContext = null;
                        window.Close();
                    }

                    // Enter is consumed even when nothing is selected.
                    e.Handled = true;
                    break;
                }

                case Key.Up:
                {
                    // When the list itself has focus, its own arrow handling is left alone. This
                    // handler moves the selection while focus is elsewhere, such as the search
                    // box.
                    if (FilteredDataList.IsFocused)
                        return;

                    // Stops at the first row. When nothing is selected, the next check selects the
                    // first result.
                    if (FilteredDataList.SelectedItem != null && FilteredDataList.SelectedIndex - 1 >= 0)
                    {
                        FilteredDataList.SelectedIndex--;
                    }

                    if (FilteredDataList.SelectedItem == null && ViewModel.FilteredItems?.Count > 0)
                    {
                        var itemToSelect = ViewModel.FilteredItems[0];

                        if (itemToSelect != null)
                        {
                            this.FilteredDataList.SelectedItem = itemToSelect;
                        }
                    }

                    FilteredDataList.ScrollIntoView(FilteredDataList.SelectedItem);
                    e.Handled = true;
                    break;
                }

                case Key.Down:
                {
                    if (FilteredDataList.IsFocused)
                        return;

                    // Stops at the last row; for example, with 5 items at index 4, nothing moves.
                    if (FilteredDataList.SelectedItem != null &&
                        FilteredDataList.Items.Count > FilteredDataList.SelectedIndex + 1)
                    {
                        FilteredDataList.SelectedIndex++;
                    }

                    if (FilteredDataList.SelectedItem == null && ViewModel.FilteredItems?.Count > 0)
                    {
                        var itemToSelect = ViewModel.FilteredItems[0];

                        if (itemToSelect != null)
                        {
                            this.FilteredDataList.SelectedItem = itemToSelect;
                        }
                    }

                    FilteredDataList.ScrollIntoView(FilteredDataList.SelectedItem);
                    e.Handled = true;
                    break;
                }
            }
        }

        /// <summary>
        ///     Calculates symbol matches to the word in the context
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="searchWords">The search words.</param>
        /// <returns></returns>
        internal static double CalculateMatchScore(string value, IEnumerable<string> searchWords)
        {
            // Adds the length of each word found in value, using a case-sensitive comparison, and
            // removes the match from value so that its characters count only once. Returns the
            // total as a percentage of value's length using integer division. For
            // example, "GoToControl" with ["Control"] gives 7 * 100 / 11 = 63. The regex match
            // ignores case but this does not, so "control" scores 0 against "GoToControl". An
            // empty value returns 0 before any division.
            var score = 0;
            var originalLength = value.Length;

            if (originalLength == 0)
            {
                return 0;
            }

            foreach (var word in searchWords)
            {
                var index = value.IndexOf(word, StringComparison.Ordinal);
                if (index != -1)
                {
                    value = value.Remove(index, word.Length);
                    score += word.Length; //Back to power if needed
                }
            }

            return (score * 100) / originalLength;
        }
    }
}
