using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;

namespace DorvoVan.UI.Blazor.Components.Common.IntersectionObserver;

/// <summary>
/// Renders a 1px-high marker div and registers it with a browser observer scoped to the cascaded
/// root. The script calls HandleElementIntersection when the marker crosses a threshold.
/// </summary>
public class IntersectionObserver : ComponentBase, IAsyncDisposable
{
	private bool _disposed;
	private CancellationTokenSource _cancellationTokenSource = new();
	private ElementReference _intersectionObserver;
	private DotNetObjectReference<IntersectionObserver>? _objectReference;
	private IJSObjectReference? _jsObjectReference;
	
	/// <summary>
	/// Defines at what percentages of visibility the intersection observer
	/// should trigger its callback. Default is [0, 1], triggering at 0% and 100% visibility.
	/// </summary>
	[Parameter]
	public List<double> Thresholds { get; set; } = [ 0, 1 ];
	
	[Inject]
	public required IJSRuntimeService JsRuntime { get; set; }
	
	[Inject]
	public required ILogger<IntersectionObserver> Logger { get; set; }
	
	/// <summary>
	/// The root element of the IntersectionObserver, cascaded from an enclosing
	/// <see cref="IntersectionObserverRoot"/> component; intersections are observed
	/// only within that root element.
	/// </summary>
	[CascadingParameter]
	public required IntersectionObserverRoot Root { get; set; }
	
	/// <summary>
	/// Invoked when the component's intersection observer fires a callback, indicating the
	/// element is fully visible within its root.
	/// </summary>
	[Parameter]
	public required EventCallback OnElementBecomesVisible { get; set; }
	
	[JSInvokable]
	public void HandleElementIntersection()
	{
		// Not awaited, so any exception from the callback is not seen here.
		OnElementBecomesVisible.InvokeAsync();
	}

	protected override async Task OnAfterRenderAsync(bool firstRender)
	{
		await base.OnAfterRenderAsync(firstRender);
		
		// The observer is created once, after the first render, because both element references
		// are only captured after rendering.
		if (firstRender && !_disposed)
		{
			// Here for setup, this only happens once to ensure that the observer is created.
			try
			{
				// This reference lets script call back into this instance. It must stay alive
				// until DisposeAsync, or callbacks would fail.
				_objectReference = DotNetObjectReference.Create(this);
		
				(_jsObjectReference, bool _) = await JsRuntime.InvokeAsyncWithRetry<IJSObjectReference>(
					"intersectionObserverManager.createObserver",
					3,
					300,
					_cancellationTokenSource.Token,
					_objectReference,
					Root._ref,
					Root.RootMargin, 
					Thresholds, 
					_intersectionObserver,
					nameof(HandleElementIntersection));
			}
			catch (Exception e) when (e is not TaskCanceledException)
			{
				// Failure after all retries, 3 attempts with 300 between them, is only logged. The
				// component then renders but never reports visibility.
				Logger.LogError(e, "Exception");
			}
		}
	}

	public async ValueTask DisposeAsync()
	{
		// Cancelling first stops a pending createObserver retry. The _disposed flag keeps setup
		// from starting after disposal.
		_disposed = true;
		_cancellationTokenSource.Cancel();
		_cancellationTokenSource.Dispose();

		if (_jsObjectReference != null)
		{
			try
			{
				// Asks the script side to stop observing before its handle is released. Errors are
				// only logged, and the finally block still releases the handle.
				await _jsObjectReference.InvokeVoidAsync("dispose");
			}
			catch (Exception e)
			{
				Logger.LogWarning(e, nameof(DisposeAsync));
			}
			finally
			{
				await _jsObjectReference.DisposeAsync();
			}
		}
		_objectReference?.Dispose();

		GC.SuppressFinalize(this);
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		// shrink-0 keeps the 1px marker from collapsing in flex layouts, and snap-align-none keeps
		// it out of scroll snapping.
		builder.AddAttribute(1, "class", "h-px w-full shrink-0 snap-align-none");
		builder.AddElementReferenceCapture(2, value => _intersectionObserver = value);
		builder.CloseElement();
	}
}
