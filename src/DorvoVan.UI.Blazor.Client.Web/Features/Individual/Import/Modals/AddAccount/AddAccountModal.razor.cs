/*
 * Shows a modal whose body holds the add-account form, with a sticky request-platform-integration
 * component below it. The modal produces a Result. Picking a platform in the form sets the result
 * to that platform's id, and closing the modal sets the canceled result. Parameters is an empty
 * record, so the modal takes no input beyond its options. DefaultOptions describe a fullscreen
 * layout with padding that grows at larger breakpoints.
 */
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components;
using DorvoVan.UI.Blazor.Client.Web.Common.Platforms.RequestPlatformIntegration;
using DorvoVan.UI.Blazor.Components.Abstractions;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Actions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Features.Individual.Import.Core.Actions;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using FluentValidation;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System;
using System.Text.Json;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.AddAccount
{
	public class AddAccountModal : ModalParametersBase<AddAccountModal.Parameters, Result>
	{
		public record Parameters;

		/// <summary>
		/// Defaults to a fresh instance so Param is never null when an opener supplies none.
		/// </summary>
		[Parameter] public override Parameters Param { get; set; } = new Parameters();

		/// <summary>
		/// Fullscreen, with vertical and horizontal padding classes that widen at the xs and md
		/// breakpoints, e.g. py-2 on small screens rising to py-8 at md.
		/// </summary>
		public static readonly ModalOptions DefaultOptions = new()
		{
			Fullscreen = true,
			Padding = "py-2 xs:py-4 md:py-8 px-2 xs:px-8",
		};

		/// <summary>
		/// Records the cancel sentinel, so the opener can tell a dismissal from a selection by
		/// checking Result.Canceled.
		/// </summary>
		public override void OnClose()
		{
			SetResult(Result.ToResult(Result.CanceledId));
		}

		private string BodyClass  =>
			"w-full mx-auto flex flex-col justify-center text-center text-lg text-gray-700 leading-snug mb-2";

		/// <summary>
		/// The toggle event's value is taken as the selected platform id and becomes the result as
		/// it is. SetResult comes from ModalParametersBase.
		/// </summary>
		private void OnPlatformSelect(ToggleEvent<int> evt)
		{
			SetResult(Result.ToResult(evt.Value));
		}

		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenComponent<global::DorvoVan.UI.Blazor.Components.Common.Modal.Modal>(0);
			__builder.AddComponentParameter(1, "BodyClass", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.String>(this.BodyClass));
			__builder.AddAttribute(2, "Body", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.OpenComponent<global::DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.AddAccount.AddAccountForm>(3);
				// The callback is created with this modal as its receiver, so selecting a platform
				// runs OnPlatformSelect and then re-renders the modal.
				__builder2.AddComponentParameter(4, "OnPlatformSelect", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::DorvoVan.UI.Blazor.Components.Abstractions.ToggleEvent<System.Int32>>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::DorvoVan.UI.Blazor.Components.Abstractions.ToggleEvent<System.Int32>>(this, new global::System.Action<global::DorvoVan.UI.Blazor.Components.Abstractions.ToggleEvent<System.Int32>>(this.OnPlatformSelect))));
				__builder2.CloseComponent();
				__builder2.AddMarkupContent(5, "\n        ");
				__builder2.OpenComponent<global::DorvoVan.UI.Blazor.Client.Web.Common.Platforms.RequestPlatformIntegration.RequestPlatformIntegration>(6);
				// Sticky positioning keeps the integration request pinned near the bottom of the
				// scrolling body. Its bottom offset is smaller from the md breakpoint upward.
				__builder2.AddComponentParameter(7, "Class", "sticky bottom-20 md:bottom-16 xs:-mr-5.5");
				__builder2.CloseComponent();
			}));
			__builder.CloseComponent();
		}
	}
}
