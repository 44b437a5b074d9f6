/*
 * Renders an upload box whose content depends on the FileUploadStatus parameter and on whether a
 * file has been picked locally. When nothing is picked it shows a drop zone and browse prompt. A
 * chosen file goes through OnInputFileChange, which checks its extension and size against
 * AllowedFileExtensions and FileSizeLimit. On failure it shows a snackbar error; otherwise it
 * stores the name and raises OnFileSelected. SetParametersAsync copies parameters by hand,
 * upper-cases the allowed extensions and, when SimulateUploadProgress is on, fills the progress
 * bar once the status turns to Uploading. BuildRenderTree picks one builder method per status, and
 * all of them share AddIcon for icon components.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Components.Common.FileUploader;

/// <summary>
/// SetParametersAsync assigns parameters itself and then hands the base an empty ParameterView, so
/// any new [Parameter] must also be copied there or it will never receive a value.
/// </summary>
public class FileUploader : CLComponentBase
{
    /// <summary>
    /// True only while a drag hovers over the input and the status is NotStarted. It drives the
    /// drop message opacity and the wrapper colour classes.
    /// </summary>
    private bool _fileDraggedOver;
    /// <summary>
    /// Name of the accepted file without any path. Null means nothing is selected, which together
    /// with NotStarted makes BuildRenderTree show the drop zone.
    /// </summary>
    private string _fileName;
    /// <summary>
    /// Upper-cased extension without the dot, set together with _fileName, so "report.csv" gives
    /// "CSV". It picks the file icon and tells the NotStarted view whether a file is selected.
    /// </summary>
    private string _fileNameExtension;
    /// <summary>
    /// Set by SimulateProgress and not cleared anywhere in this class, so the simulated fill runs
    /// at most once per component instance.
    /// </summary>
    private bool _simulateUploadProgressActive;

    private const string IconClasses = "text-gray-500 w-10 h-10 transition ease-in-out duration-200";
    private const string DropMessageBaseClasses = "absolute top-0 w-full h-full flex flex-col justify-center items-center bg-primary-100 transition-all ease-in-out duration-200";
    private const string ProgressBarBaseClasses = @"h-2 bg-primary-400 transition-width duration-2500";

    [Parameter]
    public bool SimulateUploadProgress { get; set; } = true;
    [Parameter]
    public long FileSizeLimit { get; set; } = 30000000; // 30 MB in bytes format
    [Inject] public ISnackbarService SnackbarService { get; set; }
    
    [Parameter]
    public EventCallback<InputFileChangeEventArgs> OnFileSelected { get; set; }
    [Parameter]
    public EventCallback OnUploadCanceled { get; set; }
    [Parameter]
    public EventCallback OnRemoveFile { get; set; }
    /// <summary>
    /// Array of the file extensions allowed to be uploaded.
    /// </summary>
    [Parameter]
    public string[] AllowedFileExtensions { get; set; }
    [Parameter]
    public FileUploadStatus FileUploadStatus { get; set; }
    [Parameter]
    public int UploadProgress { get; set; }

    /// <summary>
    /// The short delay splits the render at the starting width from this one, which sets the width
    /// to 100%. The CSS width transition in ProgressBarBaseClasses then animates the bar filling.
    /// InvokeAsync routes the re-render through the component's dispatcher.
    /// </summary>
    private async Task SimulateProgress()
    {
        _simulateUploadProgressActive = true;
        await Task.Delay(10);
        UploadProgress = 100;
        await InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Only "CSV" maps to the CSV icon; every other extension, and null, gets the XLS icon.
    /// </summary>
    private IconType UploadingIcon => _fileNameExtension switch
    {
        "CSV" => IconType.File_CSV,
        _ => IconType.File_XLS,
    };

    /// <summary>
    /// For ["CSV","XLSX"] this yields "CSV, XLSX file ", and for a null or empty array it yields
    /// "File ". The browse prompt then follows it with " up to ".
    /// </summary>
    private string FileExtensionMessage => AllowedFileExtensions == null || AllowedFileExtensions.Length == 0 
        ? "File " : string.Join(", ", AllowedFileExtensions) + " file ";

    private string FileSizeLimitDisplayString => $"{FileSizeLimit / 1000000} MB";
    
    /// <summary>
    /// With a null or empty AllowedFileExtensions every file fails. Contains is an exact,
    /// case-sensitive match, which works because both sides are upper-cased and dot-free. A size
    /// equal to FileSizeLimit passes.
    /// </summary>
    private bool ValidateFile(string fileExt, long fileSize) => AllowedFileExtensions is {Length: > 0} 
        && AllowedFileExtensions.Contains(fileExt) && fileSize <= FileSizeLimit;

    /// <summary>
    /// Dragging only highlights the box while no upload has started; in any other status the flag
    /// is forced to false.
    /// </summary>
    private void OnDragAction(bool dragOver) => _fileDraggedOver = FileUploadStatus == FileUploadStatus.NotStarted 
        && dragOver;
    
    private async Task OnInputFileChange(InputFileChangeEventArgs e)
    {
        // "data.final.xlsx" gives ".xlsx" from GetExtension and then "XLSX". A name without an
        // extension gives "", which fails validation unless "" is itself an allowed extension.
        var fileExt = Path.GetExtension(e.File.Name).Replace(".", "").ToUpper();
        if (!ValidateFile(fileExt, e.File.Size))
        {
            // Lists the normalized extensions, or nothing when none are configured, so the message
            // may end right after the colon.
            var acceptedFileExtensions = AllowedFileExtensions is {Length: > 0} 
                ? string.Join(", ", AllowedFileExtensions) : "";
            SnackbarService.Add($"The file must be {FileSizeLimitDisplayString} or less and be in one of the " +
                                $"supported formats: {acceptedFileExtensions}", DisplayType.Error);
            return;
        }
        // The name and extension are stored before the callback runs, so the next render shows the
        // selected-file view.
        _fileName = Path.GetFileName(e.File.Name);
        _fileNameExtension = fileExt;
        await OnFileSelected.InvokeAsync(e);
    }

    private async Task OnRemoveSelection()
    {
        // Clearing both fields sends the NotStarted view back to the drop zone and browse prompt.
        // StateHasChanged renders that before the parent's OnRemoveFile handler is awaited.
        _fileName = null;
        _fileNameExtension = null;
        StateHasChanged();
        await OnRemoveFile.InvokeAsync();
    }

    /// <summary>
    /// Parameters missing from this set keep their previous values, because each one is assigned
    /// only when TryGetValue finds it.
    /// </summary>
    public override async Task SetParametersAsync(ParameterView parameters)
    {
        if (parameters.TryGetValue<EventCallback<InputFileChangeEventArgs>>(nameof(OnFileSelected), out var onFileSelected))
            OnFileSelected = onFileSelected;
        if (parameters.TryGetValue<EventCallback>(nameof(OnUploadCanceled), out var onUploadCanceled))
            OnUploadCanceled = onUploadCanceled;
        if (parameters.TryGetValue<EventCallback>(nameof(OnRemoveFile), out var onRemoveFile))
            OnRemoveFile = onRemoveFile;
        if (parameters.TryGetValue<long>(nameof(FileSizeLimit), out var fileSizeLimit))
            FileSizeLimit = fileSizeLimit;
        if (parameters.TryGetValue<bool>(nameof(SimulateUploadProgress), out var simulateUploadProgress))
            SimulateUploadProgress = simulateUploadProgress;
        // Normalizes entries so [".csv", "xlsx"] becomes ["CSV", "XLSX"], matching the form built
        // in OnInputFileChange. A null array stays null.
        if (parameters.TryGetValue<string[]>(nameof(AllowedFileExtensions), out var allowedFileExtensions))
            AllowedFileExtensions = allowedFileExtensions?.Select(x => x.Replace(".", string.Empty).ToUpper()).ToArray();
        // An incoming UploadProgress is only applied while SimulateUploadProgress is false. This
        // reads the SimulateUploadProgress already assigned above from the same parameter set, so
        // the order of these blocks matters.
        if (parameters.TryGetValue<int>(nameof(UploadProgress), out var uploadProgress) && !SimulateUploadProgress)
        {
            UploadProgress = uploadProgress;
        }
        if (parameters.TryGetValue<FileUploadStatus>(nameof(FileUploadStatus), out var fileUploadStatus))
        {
            // Keeping the previous status lets the simulation start only on the transition into
            // Uploading, not on every parameter update that repeats Uploading.
            var previousUploadStatus = FileUploadStatus;
            FileUploadStatus = fileUploadStatus;
            if (SimulateUploadProgress && fileUploadStatus == FileUploadStatus.Uploading 
                                       && previousUploadStatus != FileUploadStatus.Uploading 
                                       && !_simulateUploadProgressActive)
            {
                // The new status is assigned and rendered first, so the bar appears at its
                // starting width before the simulation moves it to 100.
                StateHasChanged();
                // Awaited here, so the base lifecycle call below waits until the simulated
                // progress has been set.
                await SimulateProgress();
            }
        }

        // Passing an empty set lets the base run its lifecycle without reassigning any parameter
        // already handled above.
        await base.SetParametersAsync(ParameterView.Empty);
    }

    private string WrapperClasses => $"{WrapperColorClasses} {WrapperBaseClasses} {Class}";
    private string WrapperBaseClasses => @"rounded-lg w-full h-44 relative group";

    /// <summary>
    /// UploadCanceled, and any status other than NotStarted paired with a true drag flag, match the
    /// discard case and give null, which WrapperClasses interpolates as an empty string.
    /// </summary>
    private string WrapperColorClasses => (FileUploadStatus, _fileDraggedOver) switch
    {
        (FileUploadStatus.NotStarted, false) => "border-2 border-dashed border-gray-500 bg-white hover:border-primary-300",
        (FileUploadStatus.NotStarted, true) => "border-2 border-dashed border-primary-300 bg-primary-100",
        (FileUploadStatus.Uploading, false) => "border border-gray-200 bg-gray-50",
        (FileUploadStatus.UploadSuccess, false) => "border border-gray-200 bg-white",
        (FileUploadStatus.UploadError, false) => "border border-gray-200 bg-white",
        (FileUploadStatus.ImportAlreadyInProgress, false) => "border border-gray-200 bg-white",
        _ => null,
    };

    private string DropMessageClasses => $"{DropMessageActiveClasses} {DropMessageBaseClasses}";
    private string DropMessageActiveClasses => !_fileDraggedOver ? "opacity-0" : "opacity-100";

    private string ProgressBarClasses => $"{ProgressBarCornerClasses} {ProgressBarBaseClasses}";
    /// <summary>
    /// Below 95% only the bottom-left corner is rounded. From 95% up both bottom corners are, so a
    /// nearly full bar lines up with the track's rounded bottom.
    /// </summary>
    private string ProgressBarCornerClasses => UploadProgress < 95 ? "rounded-bl-lg" : "rounded-b-lg";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", WrapperClasses);

        // The drop zone is absolutely positioned over whatever the switch below renders. Its
        // transparent InputFile covers the whole box, so a click or drop anywhere reaches the
        // picker.
        if (FileUploadStatus == FileUploadStatus.NotStarted && _fileName == null)
        {
            BuildDropZone(builder);
        }

        switch (FileUploadStatus)
        {
            // _fileNameExtension serves as the selection test; it is set and cleared together with
            // _fileName.
            case FileUploadStatus.NotStarted:
                if (string.IsNullOrEmpty(_fileNameExtension))
                    BuildBrowsePrompt(builder);
                else
                    BuildSelectedFile(builder);
                break;
            case FileUploadStatus.UploadSuccess:
                BuildStatusMessage(builder, IconType.Check, "bg-success-100", "text-success-300 w-8 h-8",
                    "<div class=\"font-semibold text-lg\">File successfully uploaded!</div>");
                break;
            case FileUploadStatus.UploadError:
                BuildStatusMessage(builder, IconType.Close, "bg-danger-100", "text-danger-300 w-8 h-8",
                    "<div class=\"font-semibold text-lg\">File failed to upload.</div>");
                break;
            case FileUploadStatus.ImportAlreadyInProgress:
                BuildStatusMessage(builder, IconType.Close, "bg-danger-100", "text-danger-300 w-8 h-8",
                    "<div class=\"font-semibold text-center\"><div class=\"text-lg\">File import is already in progress.</div>\n" +
                    "                    <div class=\"text-gray-800 font-normal\">Current import should be cancelled or completed before starting a new one.</div></div>");
                break;
            case FileUploadStatus.UploadCanceled:
                BuildStatusMessage(builder, IconType.Close, "bg-danger-100", "text-danger-300 w-8 h-8",
                    "<div class=\"font-semibold text-lg\">File upload was canceled.</div>");
                break;
            // Covers Uploading and any status value without its own case.
            default:
                BuildUploadProgress(builder);
                break;
        }

        builder.CloseElement();
    }

    /// <summary>
    /// Each builder method uses its own block of sequence numbers (10–38 here, 50–66, 80–95,
    /// 110–118, 130–147). Each AddIcon call takes four numbers, which is why the icons start at 14,
    /// 18 and 22.
    /// </summary>
    private void BuildDropZone(RenderTreeBuilder builder)
    {
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", DropMessageClasses);

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "flex flex-row items-center justify-center mb-3 space-x-5");
        AddIcon(builder, 14, IconType.File_TiltedLeft, Size.ExtraLarge, "class", "text-primary-400 w-6 h-6");
        AddIcon(builder, 18, IconType.File_XLS, Size.ExtraLarge, "class", "text-primary-400 w-9 h-9");
        AddIcon(builder, 22, IconType.File_TiltedRight, Size.ExtraLarge, "class", "text-primary-400 w-6 h-6");
        builder.CloseElement();

        builder.AddMarkupContent(26, "<div class=\"text-primary-400 text-base font-medium\">Drop right here!</div>");
        builder.CloseElement();

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", "absolute top-0 w-full h-full opacity-0");
        // The InputFile stretches over the box inside an opacity-0 wrapper. Drag enter sets the
        // highlight, while drop, leave and end clear it, so a drop leaves only the OnChange
        // handling.
        builder.OpenComponent<InputFile>(32);
        builder.AddComponentParameter(33, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, OnInputFileChange));
        builder.AddComponentParameter(34, "class", "w-full h-full cursor-pointer");
        builder.AddComponentParameter(35, "ondragenter", EventCallback.Factory.Create<DragEventArgs>(this, () => OnDragAction(true)));
        builder.AddComponentParameter(36, "ondrop", EventCallback.Factory.Create<DragEventArgs>(this, () => OnDragAction(false)));
        builder.AddComponentParameter(37, "ondragleave", EventCallback.Factory.Create<DragEventArgs>(this, () => OnDragAction(false)));
        builder.AddComponentParameter(38, "ondragend", EventCallback.Factory.Create<DragEventArgs>(this, () => OnDragAction(false)));
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildBrowsePrompt(RenderTreeBuilder builder)
    {
        builder.OpenElement(50, "div");
        builder.AddAttribute(51, "class", "w-full h-full flex flex-col justify-center items-center");

        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "mb-5");
        AddIcon(builder, 54, IconType.Upload, null, "Class", IconClasses);
        builder.CloseElement();

        builder.AddMarkupContent(58, "<div class=\"font-semibold text-lg mb-2\">Drag & Drop Files Here</div>");
        builder.AddMarkupContent(59, "<div class=\"text-base font-normal mb-2\">or <span class=\"font-semibold text-primary-400\">browse</span> to choose a file</div>");

        builder.OpenElement(60, "div");
        builder.AddAttribute(61, "class", "text-sm font-normal text-gray-700");
        builder.AddContent(62, "(");
        builder.AddContent(63, FileExtensionMessage);
        builder.AddContent(64, " up to ");
        // Same integer megabyte figure as FileSizeLimitDisplayString, e.g. 30,000,000 renders as
        // 30.
        builder.AddContent(65, FileSizeLimit / 1000000);
        builder.AddContent(66, " MB)");
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Shows the stored name with a Remove link whose click runs OnRemoveSelection.
    /// </summary>
    private void BuildSelectedFile(RenderTreeBuilder builder)
    {
        builder.OpenElement(80, "div");
        builder.AddAttribute(81, "class", "flex flex-col items-center");

        builder.OpenElement(82, "div");
        builder.AddAttribute(83, "class", "flex items-center justify-center rounded bg-danger-100 w-10 h-10 mb-3 mt-10");
        AddIcon(builder, 84, UploadingIcon, Size.ExtraLarge, "Class", "text-danger-300 w-6 h-6");
        builder.CloseElement();

        builder.OpenElement(88, "div");
        builder.AddAttribute(89, "class", "text-base text-gray-800 font-normal text-center line-clamp-2");
        builder.AddContent(90, _fileName);
        builder.CloseElement();

        builder.OpenComponent<Button>(91);
        builder.AddComponentParameter(92, "DisplayType", (DisplayType?)DisplayType.Link);
        builder.AddComponentParameter(93, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OnRemoveSelection));
        builder.AddComponentParameter(94, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(95, "Remove")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Shared by the success, error, already-in-progress and canceled views. messageMarkup is added
    /// as raw markup, so callers pass only fixed strings.
    /// </summary>
    private static void BuildStatusMessage(RenderTreeBuilder builder, IconType iconType, string circleColorClasses,
        string iconColorClasses, string messageMarkup)
    {
        builder.OpenElement(110, "div");
        builder.AddAttribute(111, "class", "w-full h-full flex flex-col justify-center items-center");

        builder.OpenElement(112, "div");
        builder.AddAttribute(113, "class", $"flex items-center justify-center h-16 w-16 {circleColorClasses} rounded-full mb-6");
        AddIcon(builder, 114, iconType, Size.ExtraLarge, "Class", iconColorClasses);
        builder.CloseElement();

        builder.AddMarkupContent(118, messageMarkup);
        builder.CloseElement();
    }

    private void BuildUploadProgress(RenderTreeBuilder builder)
    {
        builder.OpenElement(130, "div");
        builder.AddAttribute(131, "class", "w-full h-full flex flex-col");

        builder.OpenElement(132, "div");
        builder.AddAttribute(133, "class", "flex flex-col justify-center items-center flex-grow");
        builder.OpenElement(134, "div");
        builder.AddAttribute(135, "class", "flex items-center justify-center rounded bg-danger-100 w-10 h-10 mb-3");
        AddIcon(builder, 136, UploadingIcon, Size.ExtraLarge, "Class", "text-danger-300 w-6 h-6");
        builder.CloseElement();
        builder.AddMarkupContent(140, "<div class=\"text-base text-gray-800 font-normal\">Please wait, we're uploading this file...</div>");
        builder.CloseElement();

        builder.OpenElement(141, "div");
        builder.AddAttribute(142, "class", "w-full");
        builder.OpenElement(143, "div");
        builder.AddAttribute(144, "class", "w-full h-2 bg-gray-200 rounded-b-lg");
        builder.OpenElement(145, "div");
        // The inline width follows UploadProgress directly, so 40 renders as "width:40%;" and 100
        // fills the track.
        builder.AddAttribute(146, "style", $"width:{UploadProgress}%;");
        builder.AddAttribute(147, "class", ProgressBarClasses);
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Reserves sequence through sequence+3 for one Icon. The Size parameter is added only when a
    /// size is given, and the class value goes under whatever parameter name the caller passes.
    /// </summary>
    private static void AddIcon(RenderTreeBuilder builder, int sequence, IconType iconType, Size? size,
        string classParameterName, string classes)
    {
        builder.OpenComponent<Icon.Icon>(sequence);
        builder.AddComponentParameter(sequence + 1, "Type", iconType);
        if (size.HasValue)
        {
            builder.AddComponentParameter(sequence + 2, "Size", size);
        }
        builder.AddComponentParameter(sequence + 3, classParameterName, classes);
        builder.CloseComponent();
    }
}
