/*
 * Renders a small secondary "Report" button with a flag icon for the transaction supplied by a
 * cascading parameter. A click opens ReportTransactionModal and waits for its result. If the user
 * submits rather than cancels, the entered text is sent to analytics as a ReportTransactionEvent,
 * together with the transaction's first platform name, its transaction id and the user id, and an
 * info snackbar confirms the report.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Services;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier;

using ReportResult = ReportTransactionModal.ReportResult;

public class ReportTransactionButton : ComponentBase
{
    [Inject]
    public IAnalytics Analytics { get; set; } = null!;
    
    [Inject]
    public IModalService ModalService { get; set; } = null!;
    
    [Inject]
    public IUserIdentityResolver IdentityResolver { get; set; } = null!;
    
    [Inject]
    public IStateLoader<UserState> UserState { get; set; } = null!;
    
    [Inject]
    public IStateUtils StateUtils { get; set; } = null!;
    
    [Inject]
    public ISnackbarService SnackbarService { get; set; } = null!;
    
    /// <summary>
    /// The name must match the one an ancestor cascades the value under, here "Transaction".
    /// </summary>
    [CascadingParameter(Name = nameof(Transaction))]
    public Transaction Transaction { get; set; } = null!;

    private async Task OnClick()
    {
        var result = await ModalService.Show<ReportTransactionModal, ReportResult>(DorvoVan.UI.Blazor.Components.Common.Modal.DefaultOptions.Standard);

        // Canceling sends no event and shows no snackbar.
        if (result.Canceled)
        {
            return;
        }

        // Missing data falls back to empty strings: a transaction with no platforms gives "" for
        // PlatformName, and a null TransactionId gives "". UserId is resolved from the claims of
        // the loaded user state.
        Analytics.Track(new ReportTransactionEvent
        {
            Text = result.Text,
            PlatformName = StateUtils.GetPlatformsForTransaction(Transaction).FirstOrDefault()?.Name ?? string.Empty,
            TransactionId = Transaction.TransactionId ?? string.Empty,
            UserId = IdentityResolver.GetUserId(UserState.Value.Claims),
        });
        
        SnackbarService.Add("You have reported this transaction", DisplayType.Info, false, false);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Button>(0);
        builder.AddComponentParameter(1, "PrefixIcon", (IconType?)IconType.Flag);
        builder.AddComponentParameter(2, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(3, "Size", (Size?)Size.Small);
        // Creating the callback with this component as receiver makes Blazor re-render it after
        // the async handler finishes.
        builder.AddComponentParameter(4, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddComponentParameter(5, "Class", "mr-2");
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(contentBuilder => contentBuilder.AddMarkupContent(7, "\n    Report\n")));
        builder.CloseComponent();
    }
}
