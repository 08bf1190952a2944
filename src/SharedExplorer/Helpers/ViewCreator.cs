/*
 * Creates and shows modal dialog windows for dialog view models. It finds the view type by naming
 * convention in an assembly and maps the view model onto it.
 */
using ContentExplorer;
using ContentExplorer.Components;
using ContentExplorer.CreateDialogs;
using ContentExplorer.Helpers;
using System.Linq;
using System.Reflection;

namespace SharedExplorer.Helpers
{
	internal static class ViewCreator
	{
		public static bool ShowDialog(DialogViewModelBase viewModel, Assembly assembly = null)
		{
			CEDialogWindow dialog = CreateDialog(viewModel, assembly);
			return dialog.ShowModal().Value;
		}

		public static void ShowDialog<TDialogViewModel>()
			where TDialogViewModel : DialogViewModelBase, new()
		{
			TDialogViewModel viewModel = new TDialogViewModel();
			CEDialogWindow dialog = CreateDialog(viewModel);
			dialog.ShowModal();
		}

		public static CEDialogWindow CreateDialog(DialogViewModelBase viewModel, Assembly assembly = null)
		{
			// Derives the view name from the view model type. For example,
			// "CreateEntityDialogViewModel" becomes "CreateEntityDialog"; every occurrence of
			// "ViewModel" is removed.
			string viewName = viewModel.GetType().Name.Replace("ViewModel", "");
			if (assembly == null)
			{
				// Without an explicit assembly, views are looked up in the assembly containing
				// this code.
				assembly = Assembly.GetExecutingAssembly();
			}

			// When no type matches the derived name, creation dialog view models fall back to
			// GenericCreationDialogView; any other view model leaves viewName null.
			viewName = assembly.DefinedTypes.FirstOrDefault(x => x.Name == viewName)?.FullName ??
				(viewModel is CreateDialogViewModelBase ? assembly.DefinedTypes.First(x => x.Name == "GenericCreationDialogView").FullName : null);
			CEDialogWindow window = (CEDialogWindow)assembly.CreateInstance(viewName);
			MVVMMapper.MapDialog(window, viewModel);
			return window;
		}

		public static CEDialogWindow CreateDialog<TViewModel>(Assembly assembly = null)
			where TViewModel : DialogViewModelBase
		{
			var viewModel = System.Activator.CreateInstance<TViewModel>();
			return CreateDialog(viewModel, assembly);
		}
	}
}
