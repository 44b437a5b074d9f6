/*
 * Drives the modal where a user enters API credentials for one account on a platform and starts a
 * transaction sync. On initialization it builds a form holding one credential entry per platform
 * schema token, plus an edit context over that form; the submit button's state reads both.
 * Submitting dispatches a credential-token request with validation on and awaits its result. It
 * then either forwards the form to OnSubmit or sets an error message. Saving state and import
 * history are read from the accounts and import stores by AccountId.
 */
using System.Collections.Immutable;
using static DorvoVan.TransactionModel.Classifications;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using static DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportModalSettings;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Global.Assets.Models;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.CreateCredentialToken;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Store;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using FluentValidation;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ApiImport;

public partial class ApiImportModalContent : StatefulComponent
{
    /// <summary>
    /// Both are created in OnInitialized; members that dereference them with the null-forgiving
    /// operator rely on that having run.
    /// </summary>
    private EditContext? _editContext;
    private ApiImportModalForm? _form;

    [Inject]
    public required IAppConfig AppConfig { get; set; }
    [Inject]
    public required IDispatcher Dispatcher { get; set; }
    [Inject]
    public required IStateLoader<AccountsState> AccountsState { get; set; }
    [Inject]
    public required IState<ImportState> ImportState { get; set; }
    [Parameter]
    public EventCallback OnCancel { get; set; }
    [Parameter]
    public EventCallback<ApiImportModalForm> OnSubmit { get; set; }
    [Parameter]
    public required Platform Platform { get; set; }
    [Parameter]
    public Guid AccountId { get; set; }
    /// <summary>
    /// Disabled while validation messages exist, while any credential value is null or empty, or
    /// while the account's credentials resource is loading; with no resource for AccountId the last
    /// check passes.
    /// </summary>
    private bool SubmitIsDisabled
    {
        get
        {
            if (_editContext!.GetValidationMessages().Any())
                return true;

            if (_form!.Credentials.Any(o => string.IsNullOrEmpty(o.CredentialValueInput)))
                return true;

            if (AccountCredentialsResource?.LoadingValue is LoadingValue.Loading)
                return true;

            return false;
        }
    }
    private string? _errorMessage;
    private PlatformNote? Note => Platform.ApiImportNote;
    /// <summary>
    /// Builds a fresh list on each read, one entry per schema token, and is read when the form is
    /// created.
    /// </summary>
    private List<ApiImportCredential> ApiImportCredentials =>
        Platform.CredentialSchemaTokens.Select(x => new ApiImportCredential
        {
            CredentialSchemaToken = x
        }).ToList();
    private Resource<AccountCredentials>? AccountCredentialsResource
    {
        get
        {
            if (!AccountsState.Value.CredentialsByAccount.ContainsKey(AccountId))
                return null;

            return AccountsState.Value.CredentialsByAccount[AccountId];
        }
    }
    private bool Saving => AccountCredentialsResource?.Saving ?? false;
    /// <summary>
    /// The label follows the credentials resource's Saving flag, which counts as false when no
    /// resource exists.
    /// </summary>
    private string ButtonText => Saving ? "Authorizing Credentials" : "Sync Transactions";
    /// <summary>
    /// Returns null when AccountId has no history entry or its value is null; otherwise only
    /// entries imported by API.
    /// </summary>
    private IEnumerable<global::DorvoVan.UI.State.Features.Individual.Import.Core.Models.ImportHistory>? ApiImportHistory
    {
        get
        {
            if (!ImportState.Value.ImportHistory.TryGetValue(AccountId, out var value))
                return null;

            var historyCollection = value.Value;

            if (historyCollection == null)
                return null;

            return historyCollection.Where(o => o.ImportMethodType == ImportMethodType.API);
        }
    }
    private void HandleImportSettingsFormChange(ImportSettingsForm importSettingsForm)
    {
        DateTimeOffset? importStartDate = null;

        if (!string.IsNullOrEmpty(importSettingsForm?.StartingDate))
            importStartDate = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(importSettingsForm.StartingDate));

        _form?.SetImportStartDate(importStartDate);
    }
    private void Cancel() => OnCancel.InvokeAsync();
    private async Task HandleFormSubmit()
    {
        var request = new CreateCredentialTokenActionRequest
        {
            AccountId = AccountId,
            ImportMethod = ImportMethodType.API,
            ImportStartDate = _form?.ImportStartDate,
            CredentialTokens = _form.Credentials.Select(c => new CredentialToken
            {
                Key = c.CredentialSchemaToken.Key,
                Value = c.CredentialValueInput,
            }).ToImmutableList(),
            ValidateCredentials = true
        };

        Dispatcher.Dispatch(request);

        // Suspends until the request's Result task completes with whether the credentials
        // validated.
        var validationSucceeded = await request.Result.Task;

        OnSubmitComplete(validationSucceeded);
    }
    private void OnSubmitComplete(bool validationSucceeded)
    {
        if (validationSucceeded)
            OnSubmit.InvokeAsync(_form);
        else
            _errorMessage = "There was an issue connecting to your account. Please be sure to enter your correct credentials.";

        // Re-renders through the component's dispatcher so a new error message appears.
        InvokeAsync(StateHasChanged);
    }
    protected override void OnInitialized()
    {
        _form = new(ApiImportCredentials);
        _editContext = new(_form);

        base.OnInitialized();
    }
}
