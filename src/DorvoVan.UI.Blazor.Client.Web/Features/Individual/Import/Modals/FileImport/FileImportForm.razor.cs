/*
 * Lets the user pick a transaction file and send it for import to the selected account. The file
 * is buffered into memory as soon as it is chosen, and upload stays disabled until that is done.
 * On upload, the browser time zone and the optional start date from the settings form are attached
 * to an UploadImportFileAction. Completion is not reported by the dispatch call itself: the
 * component subscribes to ImportState changes, so it must unsubscribe in DisposeAsync. It then
 * raises OnUploadCompleted once the upload status reads Completed.
 */
using System.IO;
using System.Diagnostics.CodeAnalysis;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components;
using static DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportModalSettings;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;
using DorvoVan.UI.State.Features.Individual.Import.Core.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Options.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.FileImport;

[SuppressMessage("Security", "MA0134:Observe result of async calls")]
[SuppressMessage("Minor Code Smell", "S3971:\"GC.SuppressFinalize\" should not be called")]
public class FileImportForm : StatefulComponent, IAsyncDisposable
{
    [Inject] public required IStateLoader<OptionsState> OptionsState { get; set; }
    [Inject] public required IState<ImportState> ImportState { get; set; }
    [Inject] public required IDispatcher Dispatcher { get; set; }
    [Inject] public required IJSRuntimeService JSRuntimeService { get; set; }

    [Parameter] public EventCallback OnUploadCompleted { get; set; }
    [Parameter] public EventCallback OnCancel { get; set; }

    /// <summary>
    /// Latest settings pushed up by ImportModalSettings through HandleFormChange; null until that
    /// child first reports.
    /// </summary>
    private ImportSettingsForm Form { get; set; }

    private IBrowserFile File { get; set; }
    private MemoryStream MemoryStream { get; set; }

    /// <summary>
    /// Depends only on File, and File is set only after the copy finishes, so the Upload button
    /// stays disabled while a file is still being buffered.
    /// </summary>
    private bool SubmitIsDisabled => File == null;

    private string[] AllowedFileExtensions { get; set; } = [".csv", ".txt", ".xls", ".xlsx"];
    private string[] AllowedHiddenFileExtensions { get; set; } = [".html", ".htm"];

    protected override void OnInitialized()
    {
        // Subscribed here and removed in DisposeAsync; without the removal the state store would
        // keep calling back into a discarded component.
        ImportState.StateChanged += HandleImportStateChanged;
        base.OnInitialized();
    }

    private async Task HandleFileSelected(InputFileChangeEventArgs e)
    {
        // Passing the file's own size as the maximum allowed size means the stream's default size
        // limit never rejects the selected file.
        await using var stream = e.File.OpenReadStream(e.File.Size);
        var ms = new MemoryStream();
        await stream.CopyToAsync(ms);
        // Rewound so whoever reads the stream after the dispatch starts at the first byte rather
        // than at the end left by the copy.
        ms.Seek(0, SeekOrigin.Begin);

        // Both properties are assigned together, so HandleUploadButton sees either a complete
        // selection or none.
        File = e.File;
        MemoryStream = ms;
    }

    private async Task HandleCancelButton()
    {
        await OnCancel.InvokeAsync();
    }

    private async Task HandleUploadButton()
    {
        // Returns without dispatching when no file is buffered, for example after
        // HandleRemoveFile.
        if (MemoryStream == null || File == null) return;
            var tz = await JSRuntimeService.GetUserTimeZone();
            var timezone = tz.Item1;
            // Falls back to "UTC" when the browser lookup reports failure, returns an empty name,
            // or names a zone absent from the options' TimeZones list.
            if(!tz.Item2 || string.IsNullOrEmpty(timezone) || OptionsState.Value.TimeZones.All(x=>x.Value != timezone))
                timezone = "UTC";
            DateTimeOffset? startDate = null;
            if (!string.IsNullOrEmpty(Form?.StartingDate))
                startDate = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(Form.StartingDate));
        Dispatcher.Dispatch(new UploadImportFileAction
        {
            Stream = MemoryStream,
            AccountId = ImportState.Value.SelectedAccountId!.Value,
            FileName = File.Name,
            ContentType = File.ContentType,
            TimeZone = timezone,
            ImportStartDate = startDate
        });
    }

    /// <summary>
    /// Called on every ImportState change; whenever the status is Completed at that moment, the
    /// parent's callback is raised.
    /// </summary>
    private void HandleImportStateChanged(object? value, EventArgs eventArgs)
    {
        if (ImportState.Value.ImportFileUploadStatus == FileUploadStatus.Completed)
            OnUploadCompleted.InvokeAsync();
    }

    private void HandleRemoveFile()
    {
        File = null;
        MemoryStream = null;
    }

    /// <summary>
    /// Hides the base method, and because the class lists IAsyncDisposable itself, interface calls
    /// reach this version, which unsubscribes before base disposal.
    /// </summary>
    public new ValueTask DisposeAsync()
    {
        ImportState.StateChanged -= HandleImportStateChanged;
        return base.DisposeAsync();
    }

    private void HandleFormChange(ImportSettingsForm obj)
    {
        Form = obj;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col space-y-6");

        // The uploader receives the current upload status on each render, so its display follows
        // ImportState.
        builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.FileUploader.FileUploader>(2);
        builder.AddComponentParameter(3, "OnFileSelected", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, HandleFileSelected));
        builder.AddComponentParameter(4, "SimulateUploadProgress", true);
        builder.AddComponentParameter(5, "OnRemoveFile", EventCallback.Factory.Create(this, HandleRemoveFile));
        builder.AddComponentParameter(6, "AllowedFileExtensions", AllowedFileExtensions);
        builder.AddComponentParameter(7, "FileUploadStatus", ImportState.Value.ImportFileUploadStatus);
        builder.CloseComponent();

        builder.AddMarkupContent(8, "\n    <hr class=\"my-4 border-gray-300\">\n    ");

        builder.OpenComponent<ImportModalSettings>(9);
        builder.AddComponentParameter(10, "OnFormChange", EventCallback.Factory.Create<ImportSettingsForm>(this, HandleFormChange));
        builder.CloseComponent();

        builder.AddMarkupContent(11, "\n    ");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "w-full flex flex-grow flex-row pt-2 justify-end items-center space-x-4");

        builder.OpenComponent<Button>(14);
        builder.AddComponentParameter(15, "DisplayType", (DisplayType?)DisplayType.Secondary);
        builder.AddComponentParameter(16, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleCancelButton));
        builder.AddAttribute(18, "ChildContent", (RenderFragment)(content => content.AddContent(19, "Cancel")));
        builder.CloseComponent();

        builder.AddMarkupContent(20, "\n        ");

        builder.OpenComponent<Button>(21);
        builder.AddComponentParameter(22, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(23, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(24, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleUploadButton));
        // Reevaluated on each render, which happens after HandleFileSelected or HandleRemoveFile
        // changes File.
        builder.AddComponentParameter(25, "Disabled", SubmitIsDisabled);
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(content => content.AddContent(27, "Upload")));
        builder.CloseComponent();

        builder.CloseElement();
        builder.CloseElement();
    }
}
