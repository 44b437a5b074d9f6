/*
 * Shows a platform's import note as an expandable alert, expanded at first, but only while the
 * selected account has an active import token whose method counts as automatic. The account is
 * taken from ImportState's selection and the tokens from ImportTokenState, and both are read again
 * on each render.
 */
using System;
using System.Linq;

using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Alert;
using DorvoVan.UI.State.Features.Global.Platforms.Helpers;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;

using Fluxor;

using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane;

public class ImportNoteAlert : StatefulComponent
{
    [Inject] public required IState<ImportState> ImportState { get; set; }
    [Inject] public required IState<ImportTokenState> ImportTokenState { get; set; }

    [Parameter] public required PlatformNote ImportNote { get; set; }

    /// <summary>
    /// Requires a selected account: Nullable.Value throws InvalidOperationException when
    /// SelectedAccountId is null.
    /// </summary>
    private Guid AccountId => ImportState.Value.SelectedAccountId!.Value;

    /// <summary>
    /// True when any active token for the account uses an import method that
    /// PlatformHelpers.IsAutomaticImportMethod accepts. An account with no active tokens gives
    /// false, which hides the alert.
    /// </summary>
    private bool ShowImportNoteWarning
    {
        get
        {
            return ImportTokenState.Value.GetActiveImportTokensForAccount(AccountId)
                       .FirstOrDefault(t => PlatformHelpers.IsAutomaticImportMethod(t.ImportMethod))
                   != null;
        }
    }

    #pragma warning disable 1998
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        if (ShowImportNoteWarning)
        {
            __builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Alert.Alert>(0);
            __builder.AddComponentParameter(1, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(ImportNote.Title));
            __builder.AddComponentParameter(2, "DisplayType", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>>(new System.Nullable<DorvoVan.UI.Common.Enums.DisplayType>(ImportNote.DisplayType)));
            __builder.AddComponentParameter(3, "Expanded", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder.AddComponentParameter(4, "Expandable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
            __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(6, ImportNote.Content);
            }
            ));
            __builder.CloseComponent();
        }
    }
    #pragma warning restore 1998
}
