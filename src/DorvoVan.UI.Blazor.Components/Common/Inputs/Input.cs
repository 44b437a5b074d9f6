/*
 * Renders a text field as a single-line input, or as a textarea when Rows is set, inside a
 * bordered wrapper. Around it go an optional label, a leading icon or image, a trailing link
 * button or custom content, an info message and a validation error. Typed text reaches
 * CurrentValue through OnInput, which InputMode points either at a direct assignment or at a
 * debounced wrapper that re-renders after it runs. Focus and blur events toggle _wrapperFocused,
 * and the wrapper's classes are worked out from it together with Size, Rows, Disabled and whether
 * anything sits on the right. Auto-focus waits for the first render, because focusing needs the
 * captured element reference.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Base;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Validation;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Helpers;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using IconComponent = DorvoVan.UI.Blazor.Components.Common.Icon.Icon;

namespace DorvoVan.UI.Blazor.Components.Common.Inputs;

public class Input : CLInputBase<string>, ISize
{
    #region UI Attributes

    [Parameter]
    public Size? Size { get; set; } = Enums.Size.Medium;

    [Parameter]
    public IconType? Icon { get; set; }

    [Parameter]
    public bool IconSpin { get; set; } = false;

    [Parameter]
    public Fill IconFill { get; set; } = Fill.Outline;

    [Parameter]
    public string? ImageUrl { get; set; }

    [Parameter]
    public string? ButtonText { get; set; }

    [Parameter]
    public EventCallback<MouseEventArgs> ButtonOnClick { get; set; }

    [Parameter]
    public string? OuterClass { get; set; }

    [Parameter]
    public string? InputColorClass { get; set; }

    [Parameter]
    public InputMode InputMode { get; set; } = Enums.InputMode.Default;

    [Parameter]
    public EventCallback OnDebounceIntervalElapsed { get; set; }

    [Parameter]
    public string? FieldInfoMessage { get; set; }

    [Parameter]
    public int? Rows { get; set; }

    [Parameter]
    public Func<RenderFragment>? RenderRightContent { get; set; }
    #endregion

    #region Data Attributes

    [Parameter]
    public InputType InputType { get; set; } = InputType.Text;

    [Parameter]
    public string? MinValue { get; set; }

    [Parameter]
    public string? MaxValue { get; set; }

    [Parameter]
    public EventCallback KeydownEvent { get; set; }

    [Parameter]
    public List<KeyboardEvent> KeydownTrigger { get; set; } = new();

    [Parameter]
    public EventCallback<string> OnPaste { get; set; }

    [Parameter]
    public double DebounceInterval { get; set; } = 500;

    [Parameter]
    public bool Borderless { get; set; } = false;
    #endregion

    /// <summary>
    /// One debouncer serves the component; its elapsed callback is set once in OnInitialized, and
    /// every debounced action is built from it.
    /// </summary>
    private readonly Debounce _debounceInstance = new();

    /// <summary>
    /// True between focusin and focusout, or after FocusIn; WrapperStateClass reads it to pick the
    /// focused or idle styling.
    /// </summary>
    private bool _wrapperFocused;
    /// <summary>
    /// Set by the element reference capture on every render, so it only points at a real element
    /// after the first render.
    /// </summary>
    public ElementReference _inputElement;

    #region Styling Constants
    private const string WrapperFocusClass = "border-primary-400/50 ring-2 ring-primary-300";
    /// <summary>
    /// Used in the unfocused state, so keyboard focus still gets the ring even while
    /// _wrapperFocused is false.
    /// </summary>
    private const string WrapperFocusVisibleClass = "focus-visible:border-primary-400/50 focus-visible:ring-2 focus-visible:ring-primary-300";
    private const string WrapperTransitionClass = "transition duration-200";
    private const string InputCommonClass = "border-0 ring-0 px-0 bg-transparent w-full cursor-inherit resize-none";
    private const string InputTypographyClass = "font-medium placeholder-gray-600";
    private const string InputFocusClass = "focus:outline-none border-0 focus:ring-0";
    private const string InputActiveClass = "border-primary-400";
    private const string IconMarginClass = "mr-1.5";
    private const string OuterCommonClass = "rounded";
    #endregion

    /// <summary>
    /// Sets the flag itself as well as moving browser focus, so the wrapper shows the focused
    /// styling without relying on the focusin handler.
    /// </summary>
    private async Task FocusIn()
    {
        await _inputElement.FocusAsync();
        FocusWrapper();
    }

    private void FocusWrapper()
    {
        _wrapperFocused = true;
    }

    private void FocusOut()
    {
        _wrapperFocused = false;
    }

    private void HandlePaste()
    {
        // Passes the component's Value, not the clipboard data, and the returned task is not
        // awaited.
        OnPaste.InvokeAsync(Value);
    }

    /// <summary>
    /// Read on every render, so a change to InputMode takes effect on the next render; an unknown
    /// mode falls back to direct assignment.
    /// </summary>
    private Action<ChangeEventArgs> OnInput => InputMode switch
    {
        Enums.InputMode.Default => OnInputDefault,
        Enums.InputMode.Debounced => OnInputDebounced,
        _ => OnInputDefault
    };

    private void OnKeydown(KeyboardEventArgs e)
    {
        // All three checks must pass: a handler is bound, e.Code parses as the name of a
        // KeyboardEvent member, and that member is listed in KeydownTrigger. With the default
        // empty list the callback never fires. Only the single-line input wires this handler.
        if (KeydownEvent.HasDelegate && Enum.TryParse(e.Code, out KeyboardEvent trigger) && KeydownTrigger.Contains(trigger))
        {
            KeydownEvent.InvokeAsync();
        }
    }

    /// <summary>
    /// The wrapped action runs through InvokeAsync so that it executes on the renderer's context.
    /// StateHasChanged follows because the delayed call does not come through an EventCallback, so
    /// nothing else would trigger a re-render afterwards.
    /// </summary>
    private Action<TEvent> DebounceEvent<TEvent>(Action<TEvent> action, TimeSpan interval)
    {
        return _debounceInstance.MakeDebouncedAction<TEvent>((arg) => InvokeAsync(() =>
        {
            action(arg);

            StateHasChanged();
        }), interval);
    }

    /// <summary>
    /// Each access builds a new debounced action from the shared instance, with the interval read
    /// from DebounceInterval at that moment; with the default, 500 becomes 500 ms.
    /// </summary>
    private Action<ChangeEventArgs> OnInputDebounced => DebounceEvent(
        action: OnInputDefault,
        interval: TimeSpan.FromMilliseconds(DebounceInterval)
    );

    /// <summary>
    /// A null event value turns into a null CurrentValue rather than an empty string.
    /// </summary>
    private Action<ChangeEventArgs> OnInputDefault => (ChangeEventArgs evt) => CurrentValue = evt.Value?.ToString();

    protected override void OnInitialized()
    {
        // Copies the callback once, so if the parent later passes a different
        // OnDebounceIntervalElapsed, the debouncer keeps the first one.
        _debounceInstance.OnDebounceIntervalElapsed = OnDebounceIntervalElapsed;

        base.OnInitialized();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        await base.OnAfterRenderAsync(firstRender);

        // Only on the first render, once _inputElement has been captured; later renders do not
        // steal focus back.
        if (firstRender && AutoFocus)
        {
            await FocusIn();
        }
    }

    /// <summary>
    /// Sequence numbers are fixed per source position. The textarea and input branches use separate
    /// ranges, so switching Rows between null and a value replaces the element instead of patching
    /// it.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", OuterClasses);

        // Empty or whitespace-only labels render nothing, including the label icon.
        if (!string.IsNullOrWhiteSpace(Label))
        {
            builder.OpenComponent<Label>(2);
            builder.AddComponentParameter(3, "Class", "mb-1.5");
            builder.AddComponentParameter(4, "Size", Size.Value);
            builder.AddComponentParameter(5, "Disabled", Disabled);
            builder.AddComponentParameter(6, "Hint", Hint);
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(labelContent =>
            {
                if (LabelIcon != null)
                {
                    labelContent.OpenComponent<IconComponent>(8);
                    labelContent.AddComponentParameter(9, "Type", LabelIcon.Value);
                    labelContent.AddComponentParameter(10, "Size", Enums.Size.Small);
                    labelContent.AddComponentParameter(11, "Class", IconMarginClass);
                    labelContent.CloseComponent();
                }
                labelContent.AddContent(12, Label);
            }));
            builder.CloseComponent();
        }

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", WrapperClasses);

        // The icon wins when both are set; the image is drawn only when Icon is null.
        if (Icon != null)
        {
            builder.OpenComponent<IconComponent>(15);
            builder.AddComponentParameter(16, "Type", Icon.Value);
            builder.AddComponentParameter(17, "Size", Size.Value);
            builder.AddComponentParameter(18, "Class", IconClasses);
            builder.AddComponentParameter(19, "Spin", IconSpin);
            builder.AddComponentParameter(20, "Fill", IconFill);
            builder.CloseComponent();
        }
        else if (ImageUrl != null)
        {
            builder.OpenElement(21, "img");
            builder.AddAttribute(22, "class", ImageUrlClasses);
            builder.AddAttribute(23, "src", ImageUrl);
            builder.AddAttribute(24, "alt");
            builder.CloseElement();
        }

        // Any non-null Rows, even 1, selects the textarea. It gets no keydown, min, max or type
        // attributes.
        if (Rows != null)
        {
            builder.OpenElement(25, "textarea");
            builder.AddAttribute(26, "value", CurrentValue);
            builder.AddAttribute(27, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, FocusWrapper));
            builder.AddAttribute(28, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, FocusOut));
            builder.AddAttribute(29, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInput));
            builder.AddAttribute(30, "onpaste", EventCallback.Factory.Create<ClipboardEventArgs>(this, HandlePaste));
            builder.AddAttribute(31, "id", Id);
            builder.AddAttribute(32, "class", InputClasses);
            builder.AddAttribute(33, "placeholder", Placeholder);
            // ReadOnly is rendered through the disabled attribute as well, so a read-only field
            // also cannot take focus or input.
            builder.AddAttribute(34, "disabled", Disabled || ReadOnly);
            builder.AddAttribute(35, "rows", Rows);
            builder.AddElementReferenceCapture(36, element => _inputElement = element);
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(37, "input");
            builder.AddAttribute(38, "value", CurrentValue);
            builder.AddAttribute(39, "onfocusin", EventCallback.Factory.Create<FocusEventArgs>(this, FocusWrapper));
            builder.AddAttribute(40, "onfocusout", EventCallback.Factory.Create<FocusEventArgs>(this, FocusOut));
            builder.AddAttribute(41, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnInput));
            builder.AddAttribute(42, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeydown));
            builder.AddAttribute(43, "onpaste", EventCallback.Factory.Create<ClipboardEventArgs>(this, HandlePaste));
            builder.AddAttribute(44, "id", Id);
            builder.AddAttribute(45, "min", MinValue);
            builder.AddAttribute(46, "max", MaxValue);
            builder.AddAttribute(47, "type", InputType.ToDescriptionString());
            builder.AddAttribute(48, "current-password", InputType == InputType.Password);
            builder.AddAttribute(49, "class", InputClasses);
            builder.AddAttribute(50, "placeholder", Placeholder);
            builder.AddAttribute(51, "disabled", Disabled || ReadOnly);
            builder.AddElementReferenceCapture(52, element => _inputElement = element);
            builder.CloseElement();
        }

        // ButtonText wins; RenderRightContent is invoked only when no button text is given.
        if (ButtonText != null)
        {
            builder.OpenComponent<Button>(53);
            builder.AddComponentParameter(54, "DisplayType", DisplayType.Link);
            builder.AddComponentParameter(55, "Size", Enums.Size.Medium);
            builder.AddComponentParameter(56, "Disabled", Disabled);
            builder.AddComponentParameter(57, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ButtonOnClick));
            builder.AddAttribute(58, "ChildContent", (RenderFragment)(buttonContent =>
            {
                buttonContent.AddContent(59, ButtonText);
            }));
            builder.CloseComponent();
        }
        else if (RenderRightContent != null)
        {
            builder.AddContent(60, RenderRightContent());
        }

        // Closes the wrapper div; the info message and validation error sit below it, inside the
        // outer div.
        builder.CloseElement();

        if (FieldInfoMessage != null)
        {
            builder.OpenElement(61, "div");
            builder.AddAttribute(62, "class", FieldInfoClasses);
            builder.OpenComponent<IconComponent>(63);
            builder.AddComponentParameter(64, "Type", IconType.InfoCircle);
            builder.AddComponentParameter(65, "Size", FieldInfoIconSize);
            builder.AddComponentParameter(66, "Class", "flex-shrink-0");
            builder.CloseComponent();
            builder.AddMarkupContent(67, "\n            ");
            builder.OpenElement(68, "span");
            builder.AddAttribute(69, "class", "ml-1");
            builder.AddContent(70, FieldInfoMessage);
            builder.CloseElement();
            builder.CloseElement();
        }

        // Validation is hidden while Disabled, and it needs For to know which field's messages to
        // show.
        if (For != null && !Disabled)
        {
            builder.OpenComponent<SingleValidationError<string>>(71);
            builder.AddComponentParameter(72, "class", ValidationClasses);
            builder.AddComponentParameter(73, "Size", Size.Value);
            builder.AddComponentParameter(74, "For", For);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }

    #region Styling Logic
    private string WrapperClasses => $"{CssClass} flex items-center rounded {BorderClasses} {WrapperSizeClass} {WrapperStateClass} {WrapperTransitionClass}";

    /// <summary>
    /// When this is true nothing sits on the right, so WrapperSizeClass adds right padding to match
    /// the left.
    /// </summary>
    private bool EmptyInlineButtonContent =>
            ButtonText == null && RenderRightContent == null;

    private string? BorderClasses => Borderless ?
        $"border-none" :
        $"border";

    /// <summary>
    /// Fixed height is dropped when Rows &gt; 1 so the textarea can grow. For example, Medium with
    /// no right content and Rows null gives "h-8 px-3", since null &gt; 1 is false. Medium with
    /// ButtonText and Rows 3 gives "pl-3". Small and ExtraLarge give null.
    /// </summary>
    private string? WrapperSizeClass => Size switch
    {
        Enums.Size.Medium when EmptyInlineButtonContent && Rows > 1 => $"px-3",
        Enums.Size.Medium when EmptyInlineButtonContent => $"h-8 px-3",
        Enums.Size.Medium when Rows > 1 => $"pl-3",
        Enums.Size.Medium => $"h-8 pl-3",
        Enums.Size.Large when EmptyInlineButtonContent && Rows > 1 => $"px-3.5",
        Enums.Size.Large when EmptyInlineButtonContent => $"h-10 px-3.5",
        Enums.Size.Large when Rows > 1 => $"pl-3.5",
        Enums.Size.Large => $"h-10 pl-3.5",
        _ => null
    };

    /// <summary>
    /// The discard guard is checked first, so Disabled overrides focus styling whatever
    /// _wrapperFocused holds.
    /// </summary>
    private string? WrapperStateClass => _wrapperFocused switch
    {
        _ when Disabled => $"bg-gray-50 cursor-not-allowed",
        true => WrapperFocusClass,
        false => $"border-gray-200/75 hover:border-gray-300/75 {WrapperFocusVisibleClass}"
    };

    private string InputClasses => $"{InputCommonClass} {InputSizeClass} {InputTypographyClass} {InputTextColorClass} {InputFocusClass} {InputActiveClass} {InputMinHeightClass}";

    private string? InputSizeClass => Size switch
    {
        Enums.Size.Medium => $"text-base",
        Enums.Size.Large => $"text-md",
        _ => null
    };

    /// <summary>
    /// InputColorClass replaces the default dark text only when enabled; disabled text is always
    /// gray-600.
    /// </summary>
    private string? InputTextColorClass => Disabled ?
        $"text-gray-600" :
        $"{InputColorClass ?? "text-gray-950"}";

    /// <summary>
    /// Null, 1, 0 or negative give no minimum; for example, 2 gives min-h-12 and 10 gives min-h-20.
    /// </summary>
    private string? InputMinHeightClass => Rows switch
    {
        2 => $"min-h-12",
        3 => $"min-h-16",
        >= 4 => $"min-h-20",
        _ => null
    };

    private string IconClasses => $"text-gray-600 {IconSizeClass}";

    /// <summary>
    /// Despite the name, this yields only the right margin that separates the icon or image from
    /// the text, and only for Medium and Large.
    /// </summary>
    private string? IconSizeClass => Size switch
    {
        Enums.Size.Large or Enums.Size.Medium => IconMarginClass,
        _ => null
    };

    private string ValidationClasses => $"mt-1.5 text-danger-300 {TextSizeClass} {ValidationClass}";

    private string? TextSizeClass => Size switch
    {
        Enums.Size.Medium => $"text-sm",
        Enums.Size.Large => $"text-base",
        _ => null
    };

    private string FieldInfoClasses => $"flex flex-row items-center mt-1.5 text-gray-600 {TextSizeClass}";

    /// <summary>
    /// The info icon is one step smaller than the field; any size other than Large falls back to
    /// Small.
    /// </summary>
    private Size? FieldInfoIconSize => Size switch
    {
        Enums.Size.Large => Enums.Size.Medium,
        Enums.Size.Medium => Enums.Size.Small,
        _ => Enums.Size.Small
    };

    /// <summary>
    /// OuterClass replaces the default my-4 spacing rather than adding to it.
    /// </summary>
    private string OuterClasses => $"{OuterCommonClass} {OuterClass ?? "my-4"}";

    private string ImageUrlClasses => $"rounded-full {ImageUrlSizeClasses} {IconSizeClass} {ImageUrlDisabledClass}";

    /// <summary>
    /// The image gets its own width and height per size, unlike the icon, whose size comes from the
    /// Icon component.
    /// </summary>
    private string? ImageUrlSizeClasses => Size switch
    {
        Enums.Size.Small => $"w-3.5 h-3.5",
        Enums.Size.Medium => $"w-4 h-4",
        Enums.Size.Large => $"w-4.5 h-4.5",
        Enums.Size.ExtraLarge => $"w-5 h-5",
        _ => null
    };

    private string? ImageUrlDisabledClass => Disabled ? $"opacity-40" : $"opacity-100";
    #endregion
}
