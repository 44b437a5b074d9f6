/*
 * Renders a full-width outlined button with a plus icon and the text "Add Account". Clicking it
 * asks the injected import service to open the add-account modal. The only input a parent can set
 * is the size, which is passed straight through to the inner Button.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Services;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components
{
	public class AddNewAccountButton : StatefulComponent
	{
		/// <summary>
		/// Nullable, so a parent can pass null explicitly. Whatever value is set, null included,
		/// goes unchanged to the inner Button's Size, so Medium applies only when the parent leaves
		/// this unset.
		/// </summary>
		[Parameter] public Size? Size { get; set; } = DorvoVan.UI.Blazor.Components.Enums.Size.Medium;

		[Inject] public IImportService ImportService { get; set; }

		/// <summary>
		/// Passes false to OpenAddAccountModal; what that flag controls is decided by the service.
		/// The call is awaited, so the click's task finishes only after the service call does.
		/// </summary>
		private async Task AddNewAccount()
		{
			await ImportService.OpenAddAccountModal(false);
		}

		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			// The integer passed with each frame is its sequence position, which Blazor uses to
			// diff one render against the next. Each one must stay fixed and unique, so keep them
			// stable when editing.
			__builder.OpenComponent<global::DorvoVan.UI.Blazor.Components.Common.Buttons.Button>(0);
			__builder.AddComponentParameter(1, "DisplayType", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Common.Enums.DisplayType>>(DorvoVan.UI.Common.Enums.DisplayType.Outlined));
			__builder.AddComponentParameter(2, "PrefixIcon", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Common.Enums.IconType>>(DorvoVan.UI.Common.Enums.IconType.Plus));
			__builder.AddComponentParameter(3, "Size", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<global::DorvoVan.UI.Blazor.Components.Enums.Size>>(this.Size));
			__builder.AddComponentParameter(4, "FullWidth", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Boolean>(true));
			// The callback is created with this component as its receiver, so Blazor re-renders
			// this component once the AddNewAccount task completes.
			__builder.AddComponentParameter(5, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, new global::System.Func<System.Threading.Tasks.Task>(this.AddNewAccount))));
			__builder.AddAttribute(6, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
				__builder2.AddContent(7, "Add Account");
			}));
			__builder.CloseComponent();
		}
	}
}
