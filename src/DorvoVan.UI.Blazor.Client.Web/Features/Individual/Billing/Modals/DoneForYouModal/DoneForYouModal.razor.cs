/*
 * Shows the assisted-service page inside a gray modal whose body holds the layout component, and
 * reports a boolean result through the modal base.
 */
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ModalComponent = DorvoVan.UI.Blazor.Components.Common.Modal.Modal;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.DoneForYouModal;

public class DoneForYouModal : ModalBase<bool>
{
	/// <summary>
	/// Closing the modal always sets the result to false.
	/// </summary>
	public override void OnClose()
	{
		SetResult(false);
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<ModalComponent>(0);
		builder.AddComponentParameter(1, "HeaderClass", "pb-0");
		builder.AddComponentParameter(2, "BodyClass", "flex flex-col items-center justify-center w-full p-4 md:p-16 max-w-7xl mx-auto");
		builder.AddComponentParameter(3, "Class", "bg-gray-100");
		builder.AddComponentParameter(4, "Body", (RenderFragment)(body =>
		{
			// An empty hidden link to the root is emitted ahead of the layout; it shows no visible
			// content.
			body.AddMarkupContent(5, "<a class=\"hidden\" href=\"/\"></a>");
			body.OpenComponent<DoneForYouLayout>(6);
			body.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
