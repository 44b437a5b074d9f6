/*
 * Shows the "Upload Transactions" modal for one platform and turns the embedded upload form's
 * outcome into a Result. The body can show a platform note, then a link to a file import guide,
 * then the FileImportForm. That form's callbacks are what end the modal. Finishing the upload
 * gives Canceled false, while Cancel or the modal's own close gives Canceled true.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.FileImport;

public class FileImportModal : ModalParametersBase<FileImportModal.Parameters, Result>
{
    [Parameter]
    public override FileImportModal.Parameters Param { get; set; }

    /// <summary>
    /// Layout settings for opening this modal: full width on small screens, a fixed width from the
    /// sm breakpoint, no transform, and content allowed to overflow.
    /// </summary>
    public static readonly ModalOptions DefaultOptions = new()
    {
        Width = "w-full sm:w-101.5",
        RemoveTransform = true,
        AllowOverflow = true
    };

    public record Parameters(
        Platform Platform
    );

    /// <summary>
    /// Closing the modal by its own close control reports the same value as the Cancel button.
    /// </summary>
    public override void OnClose()
    {
        SetResult(Result.ToResult(true));
    }

    /// <summary>
    /// The only path that yields Canceled false, raised by the form once ImportState reports the
    /// upload Completed.
    /// </summary>
    private void HandleUploadCompleted()
    {
        SetResult(Result.ToResult(false));
    }

    private void HandleCancel()
    {
        SetResult(Result.ToResult(true));
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Modal.Modal>(14);
        builder.AddComponentParameter(15, "FooterClass", "justify-end space-x-4");
        builder.AddComponentParameter(16, "BodyClass", "space-y-4 flex-col");
        builder.AddAttribute(17, "Header", (RenderFragment)(header => header.AddMarkupContent(18, "<h1>Upload Transactions</h1>")));
        // The body is built by BuildBody on each render, so it reads Param.Platform at render
        // time.
        builder.AddAttribute(19, "Body", (RenderFragment)BuildBody);
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a link that opens in a new tab, labelled with the platform's name and an
    /// external-link icon.
    /// </summary>
    private RenderFragment GuideLink(string link) => builder =>
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "href", link);
        builder.AddAttribute(2, "target", "_blank");
        builder.AddAttribute(3, "class", "flex items-center rounded-md bg-gray-50 text-base font-semibold py-3 px-4 border hover:border-primary-300 focus-visible:outline-none focus:outline-none outline-none");
        builder.OpenElement(4, "span");
        builder.AddAttribute(5, "class", "flex-grow");
        builder.AddContent(6, "Read The ");
        builder.AddContent(7, Param.Platform?.Name);
        builder.AddContent(8, " File Import Guide");
        builder.CloseElement();
        builder.AddMarkupContent(9, "\n                                                        ");
        builder.OpenComponent<DorvoVan.UI.Blazor.Components.Common.Icon.Icon>(10);
        builder.AddComponentParameter(11, "Type", IconType.ExternalLink);
        builder.AddComponentParameter(12, "Size", (Size?)Size.Medium);
        builder.AddComponentParameter(13, "Class", "text-primary-400");
        builder.CloseComponent();
        builder.CloseElement();
    };

    private void BuildBody(RenderTreeBuilder builder)
    {
        // Only the smallest entry by Min is shown; with no platform, or a null result, the note
        // block is left out.
        var note = Param.Platform?.FileUploadNotes.Min();
        if (note != null)
        {
            builder.OpenComponent<ImportModalNote>(20);
            builder.AddComponentParameter(21, "Note", note);
            builder.CloseComponent();
        }

        // A guide registered for the File method takes precedence. A platform of type None falls
        // back to a general help article, and any other platform gets no link.
        if (Param.Platform?.HelpGuideUrls.ContainsKey(ImportMethodType.File) == true)
        {
            // The indexer cannot miss here because ContainsKey was checked on the same key just
            // above.
            builder.AddContent(22, GuideLink(Param.Platform.HelpGuideUrls[ImportMethodType.File]));
        }
        else if (Param.Platform?.Type == PlatformType.None)
        {
            builder.AddContent(23, GuideLink("https://help.example/articles/manual-transaction-import"));
        }

        builder.OpenComponent<FileImportForm>(24);
        builder.AddComponentParameter(25, "OnUploadCompleted", EventCallback.Factory.Create(this, HandleUploadCompleted));
        builder.AddComponentParameter(26, "OnCancel", EventCallback.Factory.Create(this, HandleCancel));
        builder.CloseComponent();
    }
}
/// <summary>
/// Reports how the modal ended: Canceled is true for Cancel or close and false after a completed
/// upload.
/// </summary>
public class Result
{
    public Result(bool canceled)
    {
        Canceled = canceled;
    }

    public bool Canceled { get; private set; }

    public static Result ToResult(bool canceled)
    {
        return new Result(canceled);
    }
}
