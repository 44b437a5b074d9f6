/*
 * Renders one invitation row in a three-column grid. While the invitation's LoadingValue is
 * Loading, a centred loader fills the row. Otherwise the row shows the other party's avatar
 * initials, a status dot, name and email, then the caller-supplied Content and Actions slots.
 * Whether UserId matches SenderId decides which party is shown and how the dot is coloured. On
 * smaller screens the row adds either a Menu, opened by a vertical-dots expander and filled with
 * MobileMenuActions, or the MobileActions fragment shown directly.
 */
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Profile;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.User.Invitations.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Invitations.InvitationListItem;

public class InvitationListItem : ComponentBase
{
    /// <summary>
    /// Filled by the reference capture on the Menu below, and read by RenderMobileMenuExpander to
    /// bind the expander's click to this Menu instance.
    /// </summary>
    private Menu _menu;

    [Parameter] public bool ShowMobileMenu { get; set; } = true;

    [Parameter] public Invitation Invitation { get; set; }

    [Parameter] public RenderFragment Content { get; set; }

    [Parameter] public RenderFragment Actions { get; set; }

    [Parameter] public RenderFragment MobileActions { get; set; }

    [Parameter] public RenderFragment MobileMenuActions { get; set; }

    [Parameter] public string UserId { get; set; }

    /// <summary>
    /// A plain string comparison, so if UserId and SenderId are both null the row is treated as
    /// sent by the user.
    /// </summary>
    private bool IsSender => Invitation.SenderId == UserId;
    /// <summary>
    /// Shows the counterpart: a sender sees the recipient, and a recipient sees the sender.
    /// </summary>
    private string DisplayName => IsSender ? Invitation.RecipientName : Invitation.SenderName;
    private string DisplayEmail => IsSender ? Invitation.RecipientEmail : Invitation.SenderEmail;

    /// <summary>
    /// md:hidden limits the dot to small screens, where the wider layout has no separate status
    /// column.
    /// </summary>
    private string CircleClasses => $"w-1.5 h-1.5 rounded md:hidden {CircleColorClass}";

    /// <summary>
    /// Example: a Pending invitation is grey for its sender and warning-coloured for its recipient.
    /// An Accepted one is success-coloured. Any other status, or a null Status, falls through to
    /// the danger colour.
    /// </summary>
    private string CircleColorClass
    {
        get
        {
            if (Invitation.Status != null)
                return Invitation.Status.Value switch
                {
                    InvitationStatusType.Accepted => "bg-success-400",
                    InvitationStatusType.Pending => IsSender ? "bg-gray-700" : "bg-warning-400",
                    _ => "bg-danger-400"
                };

            return "bg-danger-400";
        }
    }

    /// <summary>
    /// Sequence numbers are fixed constants, unique across both branches and the expander method,
    /// so Blazor can diff this tree between renders. A new element needs a fresh unused number.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "grid grid-cols-3 md:h-18.5 items-center py-3.5 px-6 gap-1 border-gray-200 border-b last:border-b-0");
        // In the loading state none of the invitation's name or email fields are read.
        if (Invitation.LoadingValue == LoadingValue.Loading)
        {
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "col-span-3 mx-auto flex flex-grow");
            __builder.OpenComponent<VerticalLoader>(4);
            __builder.CloseComponent();
            __builder.CloseElement();
        }
        else
        {
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "flex items-center space-x-1.5 md:space-x-3.5 col-span-2 md:col-span-1");
            __builder.OpenComponent<Avatar>(7);
            __builder.AddComponentParameter(8, "Class", "hidden md:flex bg-gray-600 items-center");
            __builder.AddComponentParameter(9, "Initials", DisplayName.GetInitials(" "));
            __builder.CloseComponent();
            __builder.AddMarkupContent(10, "\n            ");
            __builder.OpenElement(11, "div");
            __builder.AddAttribute(12, "class", "flex flex-col");
            __builder.OpenElement(13, "div");
            __builder.AddAttribute(14, "class", "flex flex-row space-x-1.5 items-center");
            __builder.OpenElement(15, "div");
            __builder.AddAttribute(16, "class", CircleClasses);
            __builder.CloseElement();
            __builder.AddMarkupContent(17, "\n                    ");
            __builder.OpenElement(18, "span");
            __builder.AddAttribute(19, "class", "text-base md:text-lg font-normal justify-start flex");
            __builder.AddContent(20, DisplayName);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(21, "\n                ");
            __builder.OpenElement(22, "span");
            __builder.AddAttribute(23, "class", "text-sm md:text-base text-gray-800 flex break-all md:ml-1.5");
            __builder.AddContent(24, DisplayEmail);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.OpenElement(25, "div");
            __builder.AddAttribute(26, "class", "hidden md:flex text-lg ml-0.5 md:ml-2 justify-items-center items-center col-span-1");
            __builder.AddContent(27, Content);
            __builder.CloseElement();
            __builder.OpenElement(28, "div");
            __builder.AddAttribute(29, "class", "hidden lg:flex justify-end col-span-1");
            __builder.AddContent(30, Actions);
            __builder.CloseElement();
            // The menu takes priority. MobileActions is used only when MobileMenuActions is null
            // or ShowMobileMenu is false. If neither applies, no mobile element is rendered.
            if (MobileMenuActions != null && ShowMobileMenu)
            {
                __builder.OpenElement(31, "div");
                __builder.AddAttribute(32, "class", "flex lg:hidden justify-end");
                __builder.OpenComponent<Menu>(33);
                // The bool context passed by Menu is ignored. The method group itself serves as
                // the expander fragment.
                __builder.AddAttribute(34, "Expander", (RenderFragment<bool>)(context => RenderMobileMenuExpander));
                __builder.AddAttribute(41, "Items", (RenderFragment)(__builder2 =>
                {
                    __builder2.AddContent(42, MobileMenuActions);
                }));
                // Runs after the Menu instance exists, so _menu is set for the click handler built
                // in RenderMobileMenuExpander.
                __builder.AddComponentReferenceCapture(43, __value => _menu = (Menu)__value);
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            else if (MobileActions != null)
            {
                __builder.OpenElement(44, "div");
                __builder.AddAttribute(45, "class", "flex lg:hidden justify-end col-span-1 space-x-4 py-1.5");
                __builder.AddContent(46, MobileActions);
                __builder.CloseElement();
            }
        }
        __builder.CloseElement();
    }

    /// <summary>
    /// Bound to whichever Menu instance _menu holds when this fragment renders. Clicking the dots
    /// icon calls that menu's ToggleExpand.
    /// </summary>
    private void RenderMobileMenuExpander(RenderTreeBuilder __builder2)
    {
        __builder2.OpenElement(35, "div");
        __builder2.AddAttribute(36, "class", "flex text-gray-700 hover:text-gray-950 outline-none cursor-pointer");
        __builder2.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menu.ToggleExpand));
        __builder2.OpenComponent<Icon>(38);
        __builder2.AddComponentParameter(39, "Type", IconType.DotsVertical);
        __builder2.AddComponentParameter(40, "Class", "w-6 h-6");
        __builder2.CloseComponent();
        __builder2.CloseElement();
    }
}
