using System;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Common.Enums;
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
using Fluxor;
using Fluxor.Blazor.Web.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Affiliate
{
    /// <summary>
    /// Represents a component that displays a success message for an affiliate invite.
    /// </summary>
    public class AffiliateInviteSuccessMessage : StatefulComponent
    {
        /// <summary>
        /// An injectable instance of a promoter state loader service.
        /// </summary>
        [Inject]
        public IStateLoader<PromoterState> PromoterState { get; set; }

        /// <summary>
        /// Gets the CSS classes for the message container based on its visibility state.
        /// </summary>
        private string MessageClasses => $"fixed bottom-12 right-0 sm:right-6 p-4 w-full sm:w-[276px] bg-white rounded shadow-lg transition-opacity {MessageVisibilityClasses}";

        /// <summary>
        /// Gets the CSS classes for controlling the visibility of the message container.
        /// </summary>
        private string MessageVisibilityClasses
        {
            // The toast stays mounted and only fades, so while no send has succeeded it must also
            // ignore pointer events or the invisible box would block clicks on whatever sits
            // beneath it.
            get
            {
                // Check if the referral email was not sent successfully.
                if (!PromoterState.Value.SendReferralEmailSucceeded)
                {
                    // If the referral email was not sent successfully, return classes for an invisible message.
                    return "opacity-0 pointer-events-none";
                }

                // If the referral email was sent successfully, return class for a visible message.
                return "opacity-100";
            }
        }

        /// <summary>
        /// Builds the render tree for the success message component.
        /// </summary>
        /// <param name="__builder">The render tree builder.</param>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Sequence numbers are fixed per source position and let the renderer diff frames;
            // they must stay unique and in ascending order, so new elements need fresh numbers
            // rather than reused ones.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", MessageClasses);
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "flex items-center gap-x-2");
            __builder.OpenComponent<Icon>(4);
            // The cast to nullable Size matches the parameter's declared type; passing the bare
            // enum would not bind the parameter.
            __builder.AddComponentParameter(5, "Size", (Size?)Size.Large);
            __builder.AddComponentParameter(6, "Type", IconType.CheckCircle);
            __builder.AddComponentParameter(7, "Class", "text-success-300");
            __builder.CloseComponent();
            // Whitespace text between elements is kept as markup so spacing matches the source
            // template.
            __builder.AddMarkupContent(8, "\n        ");
            __builder.AddMarkupContent(9, "<div class=\"text-md text-gray-950 font-medium\">Your invites were successfully sent</div>");
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\n    ");
            __builder.AddMarkupContent(11, "<div class=\"text-base text-gray-950 mt-2\">Invite additional friends to DorvoVan to earn more $.</div>");
            __builder.CloseElement();
        }
    }
}
