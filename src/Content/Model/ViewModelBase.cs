/*
 * Base view model with empty overridable hooks for clipboard changes and view pairing.
 */
namespace ContentExplorer.Content.Model
{
	public abstract class ViewModelBase : NotificationObject
	{
		public virtual void OnClipboardChanged()
		{

		}

		public virtual void AfterPairedWithView()
		{

		}

	}
}
