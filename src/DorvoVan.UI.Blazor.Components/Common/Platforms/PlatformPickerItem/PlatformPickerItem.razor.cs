/*
 * Renders a selectable tile for one platform as a button holding a badge row, an image or fallback
 * wallet icon, and the platform name. Selection lives in a private Toggled flag that is seeded
 * from Initial when the component initializes. Each click flips the flag unless Disabled is set,
 * and reports the new state together with PlatformId through OnToggle. The class properties derive
 * border, cursor, badge alignment and icon shape from the parameters on every render.
 */
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Badge;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;


namespace DorvoVan.UI.Blazor.Components.Common.Platforms.PlatformPickerItem;

public class PlatformPickerItem : Base.CLComponentBase, IToggled<int>, IDisabled
{
    private const string ImageIconSizeClass = "xs:mt-6 w-12 h-12";

    private const string ImageIconBorderClass = "border border-gray-300";

    /// <summary>
    /// Set from Initial once in OnInitialized, so later changes to Initial do not reset it; after
    /// that only clicks change it.
    /// </summary>
    private bool Toggled;

    [Parameter]
    public string Name { get; set; }

    [Parameter]
    public string Icon { get; set; }

    [Parameter]
    public ShapeType Shape { get; set; }

    [Parameter]
    public bool Initial { get; set; }

    [Parameter]
    public EventCallback<ToggleEvent<int>> OnToggle { get; set; }

    [Parameter]
    public bool Disabled { get; set; }

    [Parameter]
    public int PlatformId { get; set; }

    [Parameter]
    public string BadgeText { get; set; }

    [Parameter]
    public DisplayType BadgeDisplayType { get; set; } = DisplayType.Primary;

    [Parameter]
    public bool CenterBadge { get; set; }

    [Parameter]
    public IconType? SecondaryIcon { get; set; }

    private string WrapperClasses =>
        Class + " relative overflow-hidden p-2.5 group border xs:rounded border-gray-200 transition duration-200 " +
        WrapperToggledState;

    /// <summary>
    /// Disabled is checked first, so a disabled tile always gets the primary border and default
    /// cursor, even when not toggled.
    /// </summary>
    private string WrapperToggledState =>
        (Disabled, Toggled) switch
        {
            (true, _) => "border-primary-400 bg-gray-50 cursor-default",
            (false, true) => "border-primary-400 bg-gray-50 cursor-pointer",
            _ => "border-gray-200 hover:border-gray-400 cursor-pointer"
        };

    private string BadgeWrapperClass => "absolute top-3 left-0 w-full flex " + BadgeWrapperJustifyClass;

    private string BadgeWrapperJustifyClass => CenterBadge ? "justify-center" : "justify-end";

    /// <summary>
    /// Shapes other than Circle and Rounded add no rounding class, which leaves only a trailing
    /// space in the interpolated class strings.
    /// </summary>
    private string? ImageIconShapeClass => Shape switch
    {
        ShapeType.Circle => "rounded-full",
        ShapeType.Rounded => "rounded",
        _ => null
    };

    private string ImageClasses => $"xs:mx-auto object-contain {ImageIconSizeClass} {ImageIconBorderClass} {ImageIconShapeClass}";

    private string IconWrapperClasses => $"flex flex-col justify-center items-center {ImageIconSizeClass} {ImageIconBorderClass} {ImageIconShapeClass}";

    /// <summary>
    /// Returning early when Disabled is what blocks selection, because the rendered button carries
    /// no disabled attribute and still receives clicks.
    /// </summary>
    private async Task Toggle()
    {
        if (Disabled)
        {
            return;
        }

        Toggled = !Toggled;

        // The event carries the new state. For example, a first click on an item with Initial
        // false and PlatformId 5 sends Toggled true and Value 5.
        await OnToggle.InvokeAsync(new ToggleEvent<int> { Toggled = Toggled, Value = PlatformId});
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        Toggled = Initial;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "role", "button");
        builder.AddAttribute(2, "class", WrapperClasses);
        builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Toggle));

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", BadgeWrapperClass);

        // A toggled item shows the check badge in place of BadgeText. The text badge appears only
        // when the item is not toggled and BadgeText is non-null.
        if (Toggled)
        {
            builder.OpenComponent<Badge.Badge>(6);
            builder.AddComponentParameter(7, "Class", "mx-3");
            builder.AddComponentParameter(8, "DisplayType", (DisplayType?)DisplayType.Primary);
            builder.AddComponentParameter(9, "Icon", (IconType?)IconType.Check);
            builder.AddComponentParameter(10, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(11, "Disabled", Disabled);
            builder.CloseComponent();
        }
        else if (BadgeText != null)
        {
            builder.OpenComponent<Badge.Badge>(12);
            builder.AddComponentParameter(13, "Class", "mx-3");
            builder.AddComponentParameter(14, "DisplayType", (DisplayType?)BadgeDisplayType);
            builder.AddComponentParameter(15, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(16, "ChildContent", (RenderFragment)(badgeBuilder => badgeBuilder.AddContent(17, BadgeText)));
            builder.CloseComponent();
        }

        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "flex flex-row xs:flex-col ml-2 xs:ml-0 items-center");

        // Icon is used as the image source. With no Icon, a bordered box with a wallet icon takes
        // its place and SecondaryIcon is not shown.
        if (Icon != null)
        {
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "relative");

            builder.OpenElement(23, "img");
            builder.AddAttribute(24, "class", ImageClasses);
            builder.AddAttribute(25, "src", Icon);
            builder.AddAttribute(26, "alt", Name);
            builder.CloseElement();

            // The secondary icon is placed over the lower right corner of the image, which is why
            // its wrapper div is relative.
            if (SecondaryIcon.HasValue)
            {
                builder.OpenComponent<Icon.Icon>(27);
                builder.AddComponentParameter(28, "Type", SecondaryIcon.Value);
                builder.AddComponentParameter(29, "Size", (Size?)Size.Large);
                builder.AddComponentParameter(30, "Class", "absolute -right-1 -bottom-1");
                builder.CloseComponent();
            }

            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", IconWrapperClasses);

            builder.OpenComponent<Icon.Icon>(33);
            builder.AddComponentParameter(34, "Class", "w-8");
            builder.AddComponentParameter(35, "Type", IconType.Wallet);
            builder.CloseComponent();

            builder.CloseElement();
        }

        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "text-gray-950 ml-3 xs:ml-0 xs:mt-3.5 text-center text-xl weight-normal break-words");
        // Name also serves as the image alt text above and as the hover title here.
        builder.AddAttribute(38, "title", Name);
        builder.AddContent(39, Name);
        builder.CloseElement();

        builder.CloseElement();

        builder.CloseElement();
    }
}
