/*
 * Lays out the affiliate invite modal as a row inside the shared Modal: a left column with the
 * heading, the commission pitch and the invite form (AffiliateProgramModalContent), a decorative
 * image on the right, and the AffiliateInviteSuccessMessage toast. The form and the toast share no
 * parameters. The form dispatches the referral email request, and the toast reads the resulting
 * promoter state on its own. Since the modal derives from ModalBase<bool>, closing it resolves the
 * modal with false.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Inputs;
using DorvoVan.UI.Blazor.Components.Common.Inputs.MultiTextInput;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.Common.Services.JSRuntime;
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;
using DorvoVan.UI.Infrastructure.Analytics.Events;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.User.Promoter.Actions.SendReferralEmail;
using DorvoVan.UI.State.Features.User.Promoter.Models;
using DorvoVan.UI.State.Features.User.Promoter.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using FluentValidation;
using Sentry;
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Blazored.FluentValidation;
using FluentValidation.Validators;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Affiliate
{
    /// <summary>
    /// Represents a modal component for the affiliate program.
    /// </summary>
    public class AffiliateProgramModal : ModalBase<bool>
    {
        /// <summary>
        /// Handles the event when the modal is closed.
        /// </summary>
        public override void OnClose() => SetResult(false);

        /// <summary>
        /// Blazor's diff matches content by these sequence numbers, so each one must stay unique
        /// and fixed within its builder when the markup is edited.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<Modal>(0);
            __builder.AddComponentParameter(1, "BodyClass", "w-full flex");
            // The whole layout goes into the Modal's Body fragment, so it renders inside whatever
            // frame the Modal component supplies; BodyClass makes that body a full-width flex row.
            __builder.AddAttribute(2, "Body", (RenderFragment)((__builder2) => {
                __builder2.OpenElement(3, "div");
                __builder2.AddAttribute(4, "class", "grow flex flex-col items-center");
                __builder2.OpenElement(5, "div");
                __builder2.AddAttribute(6, "class", "max-w-full sm:max-w-[509px] px-4 lg:px-0 lg:my-auto");
                __builder2.AddMarkupContent(7, "<section class=\"mt-12 md:mt-16 lg:mt-0\"><h1 class=\"text-gray-950 text-4xl font-bold\">Invite a friend to DorvoVan and get up to $100+!</h1>\n                    <div class=\"max-w-[464px] text-gray-800 text-xl font-light mt-3 leading-6\">\n                        Know someone who needs help reporting their crypto taxes? Invite them to get DorvoVan and receive a 25% commission when they purchase a tax report.\n                    </div></section>\n                ");
                // The child component owns the form model, validation, dispatch and referral link;
                // this modal only sets its width through Class.
                __builder2.OpenComponent<AffiliateProgramModalContent>(8);
                __builder2.AddComponentParameter(9, "Class", "mt-4 w-full sm:w-[368px]");
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(10, "\n        ");
                // The image column uses "hidden md:block", so narrow screens show only the text
                // and form column.
                __builder2.AddMarkupContent(11, "<div class=\"hidden md:block w-1/2 lg:w-[500px] 2xl:w-[700px]\"><img class=\"w-full h-screen\" src=\"/assets/common/referral.png\" alt></div>\n        ");
                // The toast gets no parameters. It shows itself when
                // PromoterState.SendReferralEmailSucceeded is true and otherwise stays transparent
                // with pointer events off. Its fixed positioning keeps it out of the flex layout
                // around it.
                __builder2.OpenComponent<AffiliateInviteSuccessMessage>(12);
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
    }
}
