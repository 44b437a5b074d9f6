/*
 * Base for modal results; Canceled is fixed once a subclass constructs it.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Support.Dashboard.Modals.Common;

public class CancelableResult
{
	protected CancelableResult(bool canceled)
	{
		Canceled = canceled;
	}

	public bool Canceled { get; }
}
