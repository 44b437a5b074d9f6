/*
 * Defines what the add-account modal returns: the chosen platform id. The reserved value -1 means
 * the modal was canceled.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Platforms.RequestPlatformIntegration;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Modal;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Actions;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions;
using DorvoVan.UI.State.Features.Individual.Accounts.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.AddAccount
{
	public class Result
	{
		/// <summary>
		/// The private init means a value can be set only inside this class, so every instance
		/// comes from ToResult.
		/// </summary>
		public int PlatformId { get; private init; }

		/// <summary>
		/// Cancellation is encoded in the id itself. ToResult(5) gives Canceled false and
		/// ToResult(-1) gives true, so -1 must never be used as a real platform id.
		/// </summary>
		public bool Canceled => PlatformId == CanceledId;
		public const int CanceledId = -1;

		public static Result ToResult(int platformId) => new() { PlatformId = platformId };
	}
}
