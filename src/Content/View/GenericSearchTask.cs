/*
 * Search task that passes the query typed in the Visual Studio search box to a handler. When the
 * shell starts the search, OnStartSearch runs the base setup, reads the query string and hands it
 * unchanged to the handler's HandleSearch method.
 */
using ContentExplorer.Helpers;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SharedExplorer.Content.Searches;

namespace ContentExplorer.Content.View
{
    internal class GenericSearchTask<THandler> : VsSearchTask where THandler : ISearchHandler
    {
        private readonly THandler m_handler;

        public GenericSearchTask(uint dwCookie, IVsSearchQuery pSearchQuery, IVsSearchCallback pSearchCallback, THandler handler) : base(dwCookie, pSearchQuery, pSearchCallback)
        {
            m_handler = handler;
        }

        protected override void OnStartSearch()
        {
            base.OnStartSearch();

            var searchString = SearchQuery.SearchString;
            m_handler.HandleSearch(searchString);
        }
    }
}
