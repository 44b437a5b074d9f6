/*
 * Renders a row of round icon buttons for sharing a promotion's referral link: a native share
 * button when the browser supports it, a Twitter button, and an email button that can be hidden.
 * Share support is checked once through JS interop during initialization and stored in CanShare,
 * which controls whether the first button is drawn. Each button click records an
 * AffiliateLinkCopiedEvent with its channel as the source; for the native share button, this
 * happens only when the share succeeds. Promotion must be set before initialization, because its
 * referral link is read with the null-forgiving operator and a null Promotion would throw.
 */
using System.Web;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Affiliate;

public class SocialButtons : ComponentBase
{
    /// <summary>
    /// One class string shared by all three buttons, so they look the same.
    /// </summary>
    private const string PromotionShareClass = "flex items-center w-[2rem] h-[2rem] justify-center rounded-full border border-gray-200 p-[0.42rem] text-primary-400 ml-2 cursor-pointer hover:border-gray-300";
    /// <summary>
    /// Title and Text are sent both to the native share dialog and to the email draft.
    /// </summary>
    private const string Title = "DorvoVan — The #1 Crypto Tax Software";
    private const string Text = "Hey! Wanted to let you know that I used DorvoVan to automatically generate all of my crypto tax reports for the year. Super simple process. Just plug in your wallets and let the platform calculate your taxes. You can use my referral link for a discount on yours!";

    [Inject]
    public required NavigationManager NavigationManager { get; set; }

    [Inject]
    public required IAnalytics Analytics { get; set; }

    [Inject]
    public required IJSRuntimeService JsRuntime { get; set; }

    [Parameter]
    public string? Class { get; set; }

    [Parameter]
    public Promotion? Promotion { get; set; }

    /// <summary>
    /// Defaults to true, so the email button shows unless the parent turns it off.
    /// </summary>
    [Parameter]
    public bool ShowEmail { get; set; } = true;

    /// <summary>
    /// Stays false until the JS check in OnInitializedAsync completes, so the share button can only
    /// appear on the render after that check.
    /// </summary>
    private bool CanShare { get; set; }

    /// <summary>
    /// The tweet text is already percent-encoded, with %0A adding a line break before the
    /// separately encoded referral link.
    /// </summary>
    private string TwitterUrl => "https://twitter.com/intent/tweet?text=I%20used%20%40DorvoVan%20to%20automatically%20generate%20all%20of%20my%20crypto%20tax%20reports%20for%20the%20year.%20You%20can%20use%20my%20referral%20link%20for%20a%20discount%20on%20yours!%0A" + HttpUtility.UrlEncode(Promotion!.ReferralLink?.OriginalString);

    /// <summary>
    /// Title, Text and the link are each escaped before going into the mailto URL.
    /// </summary>
    private string MailTo => $"mailto:?subject={Uri.EscapeDataString(Title)}&body={Uri.EscapeDataString(Text)}%20{HttpUtility.UrlEncode(Promotion!.ReferralLink?.OriginalString)}";

    /// <summary>
    /// The interop call returns two flags, and both must be true before the native share button is
    /// shown.
    /// </summary>
    protected async override Task OnInitializedAsync()
    {
        (var shareWindow, var canShare) = await JsRuntime.CanShareOnSocialMedia(Title, Text, Promotion!.ReferralLink?.OriginalString ?? string.Empty);
        CanShare = shareWindow && canShare;

        await base.OnInitializedAsync();
    }

    private async Task Share()
    {
        // An empty string is passed when the promotion has no referral link.
        var success = await JsRuntime.ShareOnSocialMedia(Title, Text, Promotion!.ReferralLink?.OriginalString ?? string.Empty);

        if (success)
        {
            Analytics.Track(new AffiliateLinkCopiedEvent
            {
                Source = AffiliateLinkSource.ShareBrowserApi
            });
        }
    }

    private void GoToTwitter()
    {
        // These URLs are absolute and outside the app's base address, so the browser leaves the
        // app for them even though forceLoad is false.
        NavigationManager.NavigateTo(TwitterUrl, false, false);

        // The event is recorded right after navigation is requested, whether or not a tweet is
        // ever posted.
        Analytics.Track(new AffiliateLinkCopiedEvent
        {
            Source = AffiliateLinkSource.Twitter
        });
    }

    private void GoToEmail()
    {
        NavigationManager.NavigateTo(MailTo, false, false);

        Analytics.Track(new AffiliateLinkCopiedEvent
        {
            Source = AffiliateLinkSource.Email
        });
    }

    /// <summary>
    /// Each button has its own fixed range of sequence numbers, so showing or hiding the optional
    /// buttons does not disturb how Blazor matches the Twitter button between renders.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        // A null Class leaves only the base flex classes.
        builder.AddAttribute(1, "class", "flex items-center " + Class);

        if (CanShare)
        {
            builder.OpenComponent<IconButton>(2);
            builder.AddComponentParameter(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Share));
            builder.AddComponentParameter(4, "Icon", IconType.Share);
            builder.AddComponentParameter(5, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(6, "DisplayType", (DisplayType?)DisplayType.Outline);
            builder.AddComponentParameter(7, "DisableBackground", true);
            builder.AddComponentParameter(8, "Class", PromotionShareClass);
            builder.CloseComponent();
        }

        builder.OpenComponent<IconButton>(9);
        builder.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToTwitter));
        builder.AddComponentParameter(11, "Icon", IconType.Twitter);
        builder.AddComponentParameter(12, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(13, "DisplayType", (DisplayType?)DisplayType.Outline);
        builder.AddComponentParameter(14, "DisableBackground", true);
        builder.AddComponentParameter(15, "Class", PromotionShareClass);
        builder.CloseComponent();

        if (ShowEmail)
        {
            builder.OpenComponent<IconButton>(16);
            builder.AddComponentParameter(17, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToEmail));
            builder.AddComponentParameter(18, "Icon", IconType.Email);
            builder.AddComponentParameter(19, "Size", (Size?)Size.Small);
            builder.AddComponentParameter(20, "DisplayType", (DisplayType?)DisplayType.Outline);
            builder.AddComponentParameter(21, "DisableBackground", true);
            builder.AddComponentParameter(22, "Class", PromotionShareClass);
            builder.CloseComponent();
        }

        builder.CloseElement();
    }
}
