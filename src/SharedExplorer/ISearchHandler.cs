namespace SharedExplorer.Content.Searches
{
	public interface ISearchHandler
	{
		void HandleSearch(string searchText);
		void ClearSearch();
	}
}
