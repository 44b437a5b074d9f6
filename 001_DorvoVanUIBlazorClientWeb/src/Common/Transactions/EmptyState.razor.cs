using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Transactions;

/// <summary>
/// Centred title and message shown where a list or table has nothing to show. ChildContent, when
/// given, is shown below the message.
/// </summary>
public partial class EmptyState : ComponentBase
{
    [Parameter]
    public string? Title { get; set; }

    [Parameter]
    public string? Message { get; set; }

    [Parameter]
    public RenderFragment? ChildContent { get; set; }

    /// <summary>
    /// Extra classes for the wrapper, for example a width limit.
    /// </summary>
    [Parameter]
    public string? Class { get; set; }

    private string WrapperClass => $"flex flex-col items-center justify-center text-center px-4 {Class}";
}
