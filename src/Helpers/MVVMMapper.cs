/*
 * Pairs view-models with WPF views, and calls AfterPairedWithView only once the view already holds
 * the view-model.
 */
using ContentExplorer.Components;
using ContentExplorer.Content.Model;
using ContentExplorer.CreateDialogs;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace ContentExplorer.Helpers
{
    static class MVVMMapper
    {
        public static void MapDialog(CEDialogWindow view, DialogViewModelBase viewModel)
        {
            // The view-model becomes both the window's content and its data context.
            view.Content = viewModel;
            view.DataContext = viewModel;
            viewModel.AfterPairedWithView();
        }

        public static void MapToDataContext(ContentControl view, ViewModelBase viewModel)
        {
            // The previous data context is disposed before it is replaced.
            if (view.DataContext is IDisposable disp)
            {
                disp.Dispose();
            }
            view.DataContext = viewModel;
            viewModel.AfterPairedWithView();
        }
    }

}
