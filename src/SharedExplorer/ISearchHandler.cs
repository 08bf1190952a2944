namespace SharedExplorer.Content.Searches
{
	public interface ISearchHandler
	{
		void HandlSearch(string searchText);
		void ClearSearch();
	}
}
