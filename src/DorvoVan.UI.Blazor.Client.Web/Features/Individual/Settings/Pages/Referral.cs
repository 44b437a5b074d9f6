/*
 * Renders the referral settings page for an individual user by building the render tree by hand,
 * with promoter and individual data read through injected state loaders. Until promoter state
 * reports Loaded, the portlet body shows only a loader. After that it shows four stat cards, the
 * referral link with a copy button, fixed promotion text and a Paypal email row. Three click
 * handlers serve the page: CopyToClipboard copies the link and tracks an analytics event, Payout
 * checks the promoter's data and dispatches a payout request, and ShowUpdatePaypalEmailModal opens
 * a modal and reports its outcome. The computed properties re-read state on every access, so each
 * render and each click sees the current store values.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings;
using DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Affiliate;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Layouts;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Loaders;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Portlet;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Common.Validation;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.CreatePayout;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using FluentValidation;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Settings.Pages;

/// <summary>
/// The same path string is passed to Routing.TitleForRoute in BuildRenderTree, so changing the
/// route here means changing that call too, or the page title lookup will use a different route.
/// </summary>
[Route("/individual/settings/referral")]
[Layout(typeof(SettingsLayout))]
public class Referral : StatefulComponent
{
    /// <summary>
    /// These utility CSS class strings are shared by all four stat cards. The current balance card
    /// appends extra colour classes to some of them at render time instead of using separate
    /// constants.
    /// </summary>
    private const string BalanceWrapperClass = "border border-gray-200 rounded flex flex-row items-center p-3 md:p-5";
    private const string BalanceIconWrapperClass = "flex flex-shrink-0 items-center justify-center my-auto rounded-full overflow-hidden bg-gray-100 h-14 w-14 text-gray-800";
    private const string BalanceIconClass = "h-6 w-6";
    private const string BalanceAmountWrapperClass = "flex flex-col ml-4";
    private const string BalanceAmountClass = "text-2xl font-semibold";
    private const string BalanceAmountDescriptionClass = "text-gray-800 font-md text-base mt-1";
    /// <summary>
    /// These class strings are shared by the three promotion detail rows: the gift, refresh and tag
    /// lines.
    /// </summary>
    private const string PromotionDetailsWrapperClass = "flex flex-row items-center";
    private const string PromotionDetailsIconWrapperClass = "flex flex-shrink-0 items-center justify-center overflow-hidden h-10 w-10";
    private const string PromotionDetailsIconClass = "h-6 w-6";
    private const string PromotionDetailsTextWrapperClass = "text-gray-800 font-regular text-md ml-1.5";

    /// <summary>
    /// Supplies the promoter, the payouts collection and both loading flags, LoadingValue and
    /// PayoutLoadingValue. Both rendering and the click handlers read it.
    /// </summary>
    [Inject]
    public required IStateLoader<PromoterState> PromoterState { get; set; }

    /// <summary>
    /// Used only for the fiat currency value that is passed to CurrencyHelpers when balances are
    /// formatted.
    /// </summary>
    [Inject]
    public required IStateLoader<IndividualState> IndividualState { get; set; }

    [Inject]
    public required IModalService ModalService { get; set; }

    [Inject]
    public required ISnackbarService SnackbarService { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    [Inject]
    public required IJSRuntimeService JSRuntime { get; set; }

    [Inject]
    public required IAnalytics Analytics { get; set; }

    [Inject]
    public required IRouting Routing { get; set; }

    /// <summary>
    /// Yields null when there is no promoter or when no promotion's CampaignId matches
    /// PromoterState.DefaultCampaignId. Every later use therefore goes through ?. or a null check.
    /// If several promotions match, the first one in the collection wins.
    /// </summary>
    private Promotion? Promotion => PromoterState.Value.Promoter?.Promotions.FirstOrDefault(o => o.CampaignId == DorvoVan.UI.State.Features.User.Promoter.Store.PromoterState.DefaultCampaignId);
    private int HomeCurrencyValue => IndividualState.Value.FiatCurrency.Value;
    /// <summary>
    /// Null when the promoter or its CurrentBalance is missing. Rendering falls back to 0 for
    /// display. A null here also makes the "&gt; 0" check in BuildPortletBody false.
    /// </summary>
    private int? CurrentBalanceCash => PromoterState.Value.Promoter?.CurrentBalance?.Cash;
    private int? PaidBalanceCash => PromoterState.Value.Promoter?.PaidBalance?.Cash;
    /// <summary>
    /// True as soon as Payouts holds any entry, whatever that entry's status. While it is true, the
    /// Payout link stays hidden.
    /// </summary>
    private bool HasPendingPayouts => !PromoterState.Value.Payouts.IsEmpty;

    /// <summary>
    /// Copies the default promotion's referral link and confirms it with a snackbar and an
    /// AffiliateLinkCopiedEvent tagged with the TextCopy source.
    /// </summary>
    private async Task CopyToClipboard()
    {
        var link = Promotion?.ReferralLink?.OriginalString;

        // If there is no promotion, no link, or an empty link string, the method returns without
        // copying, showing a message or tracking anything.
        if (string.IsNullOrEmpty(link))
        {
            return;
        }

        // The copy is awaited first, so the snackbar and the analytics event only run after it
        // completes. If the JS call throws, neither of them happens.
        await JSRuntime.CopyToClipboard(link);
        SnackbarService.Add("Referral link copied", DisplayType.Success, true, false);
        Analytics.Track(new AffiliateLinkCopiedEvent()
        {
            Source = AffiliateLinkSource.TextCopy,
        });
    }

    /// <summary>
    /// Checks in order that the promoter email, the Paypal email and a nonzero balance are present.
    /// The first check that fails shows its own error snackbar and stops. Only when all three pass
    /// is a CreatePayoutActionRequest dispatched.
    /// </summary>
    private void Payout(Promoter? promoter)
    {
        // The null-conditional makes a null promoter fail this first check as well. From the next
        // check on, promoter is known to be non-null and is dereferenced directly.
        if (string.IsNullOrEmpty(promoter?.Email))
        {
            SnackbarService.Add("Payout can't be processed. Promoter email is not defined.", DisplayType.Error, true, false);
            return;
        }

        if (string.IsNullOrEmpty(promoter.Profile?.PaypalEmail))
        {
            SnackbarService.Add("Payout can't be processed. Promoter paypal email is not defined.", DisplayType.Error, true, false);
            return;
        }

        // Only a null balance and a balance of exactly 0 are rejected by this pattern. For
        // example, Cash = 0 shows the error, while Cash = 1500 goes on to dispatch.
        if (promoter.CurrentBalance?.Cash is null or 0)
        {
            SnackbarService.Add("Payout can't be processed. Payout amount is not defined.", DisplayType.Error, true, false);
            return;
        }

        // The action carries a callback that receives the outcome. Only a true result produces a
        // snackbar here; a false result adds no message in this method.
        Dispatcher.Dispatch(new CreatePayoutActionRequest(isSuccess =>
        {
            if (isSuccess)
            {
                SnackbarService.Add("Payout request received! Now entering processing.", DisplayType.Success, true, false);
            }
        }));
    }

    /// <summary>
    /// Opens UpdateEmailModal pre-filled with the current Paypal email and awaits its result. A
    /// success snackbar is shown only when the user did not cancel.
    /// </summary>
    private async Task ShowUpdatePaypalEmailModal()
    {
        // With no promoter, profile or Paypal email, the modal receives an empty string rather
        // than null.
        var parameters = new UpdateEmailParameters(PromoterState.Value.Promoter?.Profile?.PaypalEmail ?? "", true);
        var result = await ModalService.Show<UpdateEmailModal, UpdateEmailParameters, UpdateEmailResult>(parameters, DefaultOptions.Standard);

        if (!result.Canceled)
        {
            SnackbarService.Add("Your promoter Paypal email has been updated", DisplayType.Success, true, false);
        }
    }

    /// <summary>
    /// Sequence numbers in this method and in BuildPortletBody are fixed literals, and nested
    /// fragments continue the same numbering. Blazor diffs renders by these numbers, so they must
    /// stay constant per call site and must not be computed or reused inside loops.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        // PageTitle takes its text as a ChildContent fragment, so the title lookup runs inside
        // that fragment when it renders.
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.AddContent(2, Routing.TitleForRoute("/individual/settings/referral"));
        }));
        builder.CloseComponent();

        builder.OpenComponent<SettingsPane>(4);
        builder.AddComponentParameter(5, "Header", "Referral Program");
        // SettingsPane receives Body as a fragment that nests a Portlet, whose own Body is
        // BuildPortletBody.
        builder.AddAttribute(6, "Body", (RenderFragment)(paneBuilder =>
        {
            paneBuilder.OpenComponent<Portlet>(7);
            paneBuilder.AddComponentParameter(8, "HeaderText", "INVITE FRIENDS AND EARN");
            paneBuilder.AddComponentParameter(9, "Divider", true);
            // The method group is cast to RenderFragment so that BuildPortletBody runs each time
            // the Portlet renders its body.
            paneBuilder.AddAttribute(10, "Body", (RenderFragment)BuildPortletBody);
            paneBuilder.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildPortletBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", "divide-y divide-gray-200");

        // Any loading value other than Loaded, whether still loading or otherwise, shows only the
        // centred loader. Nothing in the else branch is built until the promoter state has loaded.
        if (PromoterState.Value.LoadingValue != LoadingValue.Loaded)
        {
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "flex flex-col h-32 items-center justify-center");
            builder.OpenComponent<VerticalLoader>(15);
            builder.CloseComponent();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "flex flex-col w-full divide-y divide-gray-200");

            builder.OpenElement(18, "div");
            // The stat cards use one column by default, two from the xs breakpoint and four from
            // lg.
            builder.AddAttribute(19, "class", "grid grid-cols-1 xs:grid-cols-2 lg:grid-cols-4 gap-0 md:gap-4 m-2 md:m-6");

            // Current balance
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", BalanceWrapperClass);
            builder.OpenElement(22, "div");
            // The current balance card adds success colours to the shared icon wrapper and to the
            // amount classes, which sets it apart from the other three cards.
            builder.AddAttribute(23, "class", $"{BalanceIconWrapperClass} bg-success-100");
            builder.OpenComponent<Icon>(24);
            builder.AddComponentParameter(25, "Type", IconType.Wallet);
            builder.AddComponentParameter(26, "Class", $"{BalanceIconClass} text-success-300");
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", BalanceAmountWrapperClass);
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", $"{BalanceAmountClass} text-success-300");
            // A missing balance is shown as 0. The cash value and the home currency value both go
            // to GetAmountInDollars, which does the formatting.
            builder.AddContent(32, CurrencyHelpers.GetAmountInDollars(CurrentBalanceCash ?? 0, HomeCurrencyValue));
            builder.CloseElement();
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", BalanceAmountDescriptionClass);
            // While a payout request is in flight, the "Balance" caption and the Payout link are
            // replaced by "Requesting Payout" with a spinning icon, so the user cannot trigger a
            // second request from here.
            if (PromoterState.Value.PayoutLoadingValue == LoadingValue.Loading)
            {
                builder.OpenElement(36, "div");
                builder.AddAttribute(37, "class", "flex items-center");
                builder.AddMarkupContent(38, "\n                                                    Requesting Payout\n                                                    ");
                builder.OpenComponent<Icon>(39);
                builder.AddComponentParameter(40, "Type", IconType.Spinner);
                builder.AddComponentParameter(41, "Size", Size.Small);
                builder.AddComponentParameter(42, "Spin", true);
                builder.AddComponentParameter(43, "Fill", Fill.Current);
                builder.AddComponentParameter(44, "Class", "text-gray-700 ml-2");
                builder.CloseComponent();
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(45, "div");
                builder.AddMarkupContent(46, "\n                                                    Balance\n");
                // The Payout link appears only when the balance is above zero and the Payouts
                // collection is empty. A null balance compares as false.
                if (CurrentBalanceCash > 0 && !HasPendingPayouts)
                {
                    builder.OpenComponent<TextLink>(47);
                    // The lambda reads PromoterState.Value.Promoter when the link is clicked, not
                    // when it was rendered, so Payout validates the latest promoter data.
                    builder.AddComponentParameter(48, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Payout(PromoterState.Value.Promoter)));
                    builder.AddAttribute(49, "ChildContent", (RenderFragment)(linkBuilder =>
                    {
                        linkBuilder.AddContent(50, "Payout");
                    }));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            // These three closes end the caption div, the amount column and the current balance
            // card, in that order.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Earned money
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", BalanceWrapperClass);
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", BalanceIconWrapperClass);
            builder.OpenComponent<Icon>(56);
            builder.AddComponentParameter(57, "Type", IconType.Cash);
            builder.AddComponentParameter(58, "Class", BalanceIconClass);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", BalanceAmountWrapperClass);
            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", BalanceAmountClass);
            // The paid balance is formatted the same way as the current balance, with null shown
            // as 0.
            builder.AddContent(64, CurrencyHelpers.GetAmountInDollars(PaidBalanceCash ?? 0, HomeCurrencyValue));
            builder.CloseElement();
            builder.OpenElement(66, "div");
            builder.AddAttribute(67, "class", BalanceAmountDescriptionClass);
            builder.AddMarkupContent(68, "\n                                            Earned money\n                                        ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Referrals
            builder.OpenElement(70, "div");
            builder.AddAttribute(71, "class", BalanceWrapperClass);
            builder.OpenElement(72, "div");
            builder.AddAttribute(73, "class", BalanceIconWrapperClass);
            builder.OpenComponent<Icon>(74);
            builder.AddComponentParameter(75, "Type", IconType.Users);
            builder.AddComponentParameter(76, "Class", BalanceIconClass);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(78, "div");
            builder.AddAttribute(79, "class", BalanceAmountWrapperClass);
            builder.OpenElement(80, "div");
            builder.AddAttribute(81, "class", BalanceAmountClass);
            // With no default promotion, LeadsCount is null and AddContent renders nothing, so the
            // card shows only its caption.
            builder.AddContent(82, Promotion?.LeadsCount);
            builder.CloseElement();
            builder.OpenElement(84, "div");
            builder.AddAttribute(85, "class", BalanceAmountDescriptionClass);
            builder.AddMarkupContent(86, "\n                                            Referrals\n                                        ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Sales
            builder.OpenElement(88, "div");
            builder.AddAttribute(89, "class", BalanceWrapperClass);
            builder.OpenElement(90, "div");
            builder.AddAttribute(91, "class", BalanceIconWrapperClass);
            builder.OpenComponent<Icon>(92);
            builder.AddComponentParameter(93, "Type", IconType.Users);
            builder.AddComponentParameter(94, "Class", BalanceIconClass);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(96, "div");
            builder.AddAttribute(97, "class", BalanceAmountWrapperClass);
            builder.OpenElement(98, "div");
            builder.AddAttribute(99, "class", BalanceAmountClass);
            // SalesCount follows the same rule as LeadsCount: no promotion means an empty amount.
            builder.AddContent(100, Promotion?.SalesCount);
            builder.CloseElement();
            builder.OpenElement(102, "div");
            builder.AddAttribute(103, "class", BalanceAmountDescriptionClass);
            builder.AddMarkupContent(104, "\n                                            Sales\n                                        ");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Closes the four-card grid opened with sequence 18.
            builder.CloseElement();

            // Referral link
            builder.OpenElement(106, "div");
            builder.AddAttribute(107, "class", "flex flex-col p-6 justify-between");
            builder.OpenElement(108, "div");
            builder.AddAttribute(109, "class", "flex flex-col");
            builder.OpenElement(110, "div");
            builder.AddAttribute(111, "class", "text-lg font-medium");
            builder.AddMarkupContent(112, "\n                                        Use your custom referral link to invite your followers to use DorvoVan.\n                                        ");
            builder.OpenComponent<TextLink>(113);
            builder.AddComponentParameter(114, "Href", "https://dorvovan.example/affiliate-program");
            // Target.Blank makes the "Learn more" link open in a new browsing context.
            builder.AddComponentParameter(115, "Target", Target.Blank);
            builder.AddAttribute(116, "ChildContent", (RenderFragment)(linkBuilder =>
            {
                linkBuilder.AddMarkupContent(117, "\n                                            Learn more\n                                        ");
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(119, "div");
            builder.AddAttribute(120, "class", "flex items-center mt-3");
            // A fresh empty FormModel is created on each render only because EditForm requires a
            // Model. No field of it is bound.
            var formModel = new FormModel();
            // The link is captured once per render into a local. The Input's Value and both
            // expressions read this local, not the live Promotion property.
            var referralLink = Promotion?.ReferralLink?.OriginalString;
            builder.OpenComponent<EditForm>(121);
            builder.AddComponentParameter(122, "Model", formModel);
            builder.AddComponentParameter(123, "class", "w-3/4 md:w-96 mr-2");
            builder.AddAttribute(124, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<Input>(125);
                formBuilder.AddComponentParameter(126, "ReadOnly", true);
                formBuilder.AddComponentParameter(127, "Value", referralLink);
                // For and ValueExpression point at the captured local so the Input gets the field
                // identity EditForm needs. The field is read-only, so nothing is ever written back
                // through them.
                formBuilder.AddComponentParameter(128, "For", (Expression<Func<string>>)(() => referralLink));
                formBuilder.AddComponentParameter(129, "ValueExpression", (Expression<Func<string>>)(() => referralLink));
                formBuilder.AddComponentParameter(130, "InputColorClass", "text-gray-600");
                formBuilder.AddComponentParameter(131, "ButtonText", "Copy");
                formBuilder.AddComponentParameter(132, "OuterClass", "my-0");
                // The Copy button on the input calls CopyToClipboard, which returns quietly when
                // the link is empty.
                formBuilder.AddComponentParameter(133, "ButtonOnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CopyToClipboard));
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            // SocialButtons requires a promotion, so it is left out entirely when no default
            // promotion exists.
            if (Promotion is not null)
            {
                builder.OpenComponent<SocialButtons>(134);
                builder.AddComponentParameter(135, "Promotion", Promotion);
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.CloseElement();

            // Promotion details
            builder.OpenElement(137, "div");
            builder.AddAttribute(138, "class", "grid grid-cols-1 gap-4 mt-5");

            builder.OpenElement(139, "div");
            builder.AddAttribute(140, "class", PromotionDetailsWrapperClass);
            builder.OpenElement(141, "div");
            builder.AddAttribute(142, "class", PromotionDetailsIconWrapperClass);
            builder.OpenComponent<Icon>(143);
            builder.AddComponentParameter(144, "Type", IconType.Gift);
            builder.AddComponentParameter(145, "Class", PromotionDetailsIconClass);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(147, "div");
            builder.AddAttribute(148, "class", PromotionDetailsTextWrapperClass);
            // AddMarkupContent inserts its string as raw markup, so the span tags in the next line
            // render as HTML elements rather than as text.
            builder.AddMarkupContent(149, "\n                                            Earn up to ");
            builder.AddMarkupContent(150, "<span class=\"text-primary-400\">$100+</span> for each person you refer\n                                        ");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(152, "div");
            builder.AddAttribute(153, "class", PromotionDetailsWrapperClass);
            builder.OpenElement(154, "div");
            builder.AddAttribute(155, "class", PromotionDetailsIconWrapperClass);
            builder.OpenComponent<Icon>(156);
            builder.AddComponentParameter(157, "Type", IconType.Refresh);
            builder.AddComponentParameter(158, "Class", PromotionDetailsIconClass);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(160, "div");
            builder.AddAttribute(161, "class", PromotionDetailsTextWrapperClass);
            builder.AddMarkupContent(162, "\n                                            Receive ");
            builder.AddMarkupContent(163, "<span class=\"text-primary-400\">25%</span> recurring commision for anyone who purchases after using your link\n                                        ");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(165, "div");
            builder.AddAttribute(166, "class", PromotionDetailsWrapperClass);
            builder.OpenElement(167, "div");
            builder.AddAttribute(168, "class", PromotionDetailsIconWrapperClass);
            builder.OpenComponent<Icon>(169);
            builder.AddComponentParameter(170, "Type", IconType.Tag);
            builder.AddComponentParameter(171, "Class", PromotionDetailsIconClass);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(173, "div");
            builder.AddAttribute(174, "class", PromotionDetailsTextWrapperClass);
            builder.AddMarkupContent(175, "\n                                            Your followers get ");
            builder.AddMarkupContent(176, "<span class=\"text-primary-400\">10%</span> off all DorvoVan reports by signing up with your custom link\n                                        ");
            builder.CloseElement();
            builder.CloseElement();

            // These three closes end the promotion details grid, the referral link section and the
            // column wrapper opened with sequence 16.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            // Paypal email
            builder.OpenComponent<SettingsRow>(178);
            // The Paypal email row sits after the stats and link block inside the divided outer
            // container, so it only appears once promoter state has loaded.
            builder.AddComponentParameter(179, "Header", "Paypal Email");
            builder.AddComponentParameter(180, "SubHeader", "Update your Paypal email.");
            builder.AddComponentParameter(181, "UseSingleRowMobile", true);
            builder.AddAttribute(182, "Body", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<Button>(183);
                rowBuilder.AddComponentParameter(184, "DisplayType", DisplayType.Secondary);
                rowBuilder.AddComponentParameter(185, "SuffixIcon", IconType.ChevronRight);
                rowBuilder.AddComponentParameter(186, "Size", Size.Large);
                // The Change button opens the email modal via ShowUpdatePaypalEmailModal. The row
                // itself shows no current email value.
                rowBuilder.AddComponentParameter(187, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowUpdatePaypalEmailModal));
                rowBuilder.AddAttribute(188, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.AddContent(189, "Change");
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        // Closes the divide-y container opened at the start of this method. Both branches rely on
        // this single close.
        builder.CloseElement();
    }

    /// <summary>
    /// Has no members. It exists only to give EditForm a non-null Model object.
    /// </summary>
    public class FormModel
    {
    }
}
