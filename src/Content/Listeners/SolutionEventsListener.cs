using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System;

namespace ContentExplorer.Content.Listeners
{
    /// <summary>
    /// Raises <see cref="AfterSolutionLoaded"/> whenever Visual Studio has opened a solution.
    /// </summary>
    public sealed class SolutionEventsListener : IVsSolutionEvents, IDisposable
    {
        private readonly IVsSolution m_solution;
        private uint m_cookie;

        public event Action AfterSolutionLoaded;

        public SolutionEventsListener(IServiceProvider serviceProvider)
        {
            ThreadHelper.ThrowIfNotOnUIThread();

            m_solution = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution ?? throw new InvalidOperationException();
            ErrorHandler.ThrowOnFailure(m_solution.AdviseSolutionEvents(this, out m_cookie));
        }

        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            AfterSolutionLoaded?.Invoke();
            return VSConstants.S_OK;
        }

        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded) => VSConstants.S_OK;
        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel) => VSConstants.S_OK;
        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved) => VSConstants.S_OK;
        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy) => VSConstants.S_OK;
        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel) => VSConstants.S_OK;
        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy) => VSConstants.S_OK;
        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel) => VSConstants.S_OK;
        public int OnBeforeCloseSolution(object pUnkReserved) => VSConstants.S_OK;
        public int OnAfterCloseSolution(object pUnkReserved) => VSConstants.S_OK;

        public void Dispose()
        {
            ThreadHelper.ThrowIfNotOnUIThread();

            if (m_cookie != 0)
            {
                m_solution.UnadviseSolutionEvents(m_cookie);
                m_cookie = 0;
            }
        }
    }
}
