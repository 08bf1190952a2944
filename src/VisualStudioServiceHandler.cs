/*
 * Holds the Visual Studio service provider in a singleton and wraps DTE access for the other code.
 * Setting ServiceProvider subscribes to the DTE solution Opened event and advises IVsSolution, so
 * it must be set on the UI thread before any static helper runs. Every static helper resolves
 * services through Instance.ServiceProvider via GetService, which throws when a service is
 * missing. RegisterSolutionOpenedAction runs a caller's action once now if a solution is open, and
 * again after each solution load.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using ContentExplorer.Content.Listeners;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.PlatformUI;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ContentExplorer
{
	public class VisualStudioServiceHandler
	{
		public IServiceProvider ServiceProvider
		{
			get => m_serviceProvider;
			set
			{
				// Each assignment calls InitResourceFiles, so setting the provider twice adds the
				// Opened handler twice.
				m_serviceProvider = value;
				ThreadHelper.ThrowIfNotOnUIThread();

				InitResourceFiles();
			}
		}

		public static VisualStudioServiceHandler Instance
		{
			get;
			private set;
		}= new VisualStudioServiceHandler();

		static VisualStudioServiceHandler()
		{
		}

		VisualStudioServiceHandler()
		{
		}

		void InitResourceFiles()
		{
			Dispatcher.CurrentDispatcher.VerifyAccess();

			SubscribeToSolutionOpenEvent();
		}

		public static void RegisterSolutionOpenedAction(System.Action actionIfACSolution, System.Action actionIfNotACSolution = null)
		{
			System.Action action = () => {
				// Picks the branch by whether a file named AC.sln sits in the open solution's own
				// folder; subfolders are not searched.
				var solutionsInSolutionDir = Directory.GetFiles(Path.GetDirectoryName(GetSolutionFullName()), "AC.sln", SearchOption.TopDirectoryOnly);
				if (solutionsInSolutionDir.Any())
				{
					actionIfACSolution();
				}
				else
				{
					actionIfNotACSolution?.Invoke();
				}
			};

			// Each call creates its own listener, so every registered action runs after every
			// solution load.
			var solutionEventsListener = new SolutionEventsListener(Instance.ServiceProvider);
			solutionEventsListener.AfterSolutionLoaded += () => action();

			if (IsSolutionOpen())
			{
				action();
			}
		}

		public void SubscribeToSolutionOpenEvent()
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			var dte2 = ServiceProvider.GetService(typeof(DTE)) as DTE2;
			if (dte2 == null)
			{
				// With no DTE the method returns quietly, but a missing IVsSolution further down
				// throws.
				return;
			}

			// Kept in a field: the Opened handler lives only as long as the events object it was added to.
			var solutionEvents = m_solutionEvents = dte2.Events.SolutionEvents;
			if (solutionEvents == null)
			{
				return;
			}

			solutionEvents.Opened += SolutionEvents_Opened;

			m_vsSolution = ServiceProvider.GetService(typeof(SVsSolution)) as IVsSolution ?? throw new InvalidOperationException();
			m_vsSolution.AdviseSolutionEvents((IVsSolutionEvents)solutionEvents, out uint _);
		}

		void SolutionEvents_Opened()
		{
			// The flag toggles, so only every other Opened event gets past this check: the first
			// sets it and continues, the next clears it and returns.
			if (m_solutionOpenCalled)
			{
				m_solutionOpenCalled = false;
				return;
			}

			m_solutionOpenCalled = true;

			ThreadHelper.ThrowIfNotOnUIThread();
			GetSolutionFullName();
		}

		public static string GetSolutionFullName()
		{
			#pragma warning disable VSTHRD010
			// Gives an empty string rather than null when no solution is loaded.
			return GetDte2().Solution?.FullName ?? string.Empty;
			#pragma warning restore VSTHRD010
		}

		public static bool IsSolutionOpen()
		{
			Dispatcher.CurrentDispatcher.VerifyAccess();
			return GetDte2().Solution.IsOpen;
		}

		public static bool IsSolutionBuildNotStarted()
		{
			var debugger = GetDte2().Debugger;
			if (debugger == null)
			{
				return false;
			}

			#pragma warning disable VSTHRD010
			// Design mode means nothing is running under the debugger; with no debugger object the
			// method reports false.
			return debugger.CurrentMode == dbgDebugMode.dbgDesignMode;
			#pragma warning restore VSTHRD010
		}

		public static bool IsDocumentOpen(string path)
		{
			return GetDte().ItemOperations.IsFileOpen(path, EnvDTE.Constants.vsViewKindAny);
		}

		public static void OpenDocument(string path, bool openToPreview = false)
		{
			NewDocumentStateScope preview = null;
			try
			{
				if (openToPreview)
				{
					// The provisional state opens the file as a preview tab; the scope is disposed
					// in finally so later opens are not affected.
					preview = new NewDocumentStateScope(__VSNEWDOCUMENTSTATE.NDS_Provisional, Microsoft.VisualStudio.VSConstants.NewDocumentStateReason.SolutionExplorer);
				}

				GetDte().ItemOperations.OpenFile(path, EnvDTE.Constants.vsViewKindPrimary);
			}
			catch (COMException)
			{
				// Do nothing
			}
			finally
			{
				preview?.Dispose();
			}
		}

        static readonly object m_closeLock = new object();

		public static void CloseDocument(Func<Document, bool> documentSelector)
		{
            // Serializes closing, so two callers never walk and close the Documents collection at
            // the same time.
            lock (m_closeLock)
            {
                var documents = GetDte().Documents;
                try
                {
                    // From the last document down, so closing one does not move the next one onto its index.
                    for (var x = documents.Count; x > 0; x--)
                    {
                        // The DTE Documents collection is indexed from 1, hence the loop runs from
                        // Count down to 1.
                        var doc = documents.Item(x);
                        if (documentSelector(doc))
                        {
                            // Unsaved changes make Visual Studio ask the user before closing.
                            doc.Close(vsSaveChanges.vsSaveChangesPrompt);
                        }
                    }
                }
                catch (Exception exc) when (exc is COMException || exc is FileNotFoundException)
                {
                    // RD-34318: Happens when closing currently open document
                }
            }
		}

		public static ContentExplorerPackage GetContentExplorerPackage()
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			return GetService<ContentExplorerPackage>();
		}

		public static DTE GetDte()
		{
			return GetService<DTE>();
		}

		public static DTE2 GetDte2()
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			return (DTE2)GetService<DTE>();
		}

		static T GetService<T>()
		{
			// Requires Instance.ServiceProvider to be set; a null service is turned into an
			// exception naming the requested type.
			var service = (T)Instance.ServiceProvider.GetService(typeof(T));
			if (service == null)
			{
				throw new Exception($"Could not find the service of type {typeof(T)}");
			}

			return service;
		}

		IServiceProvider m_serviceProvider;
		IVsSolution m_vsSolution;
		SolutionEvents m_solutionEvents;
		/// <summary>
		/// Toggled by SolutionEvents_Opened.
		/// </summary>
		bool m_solutionOpenCalled;
	}
}
