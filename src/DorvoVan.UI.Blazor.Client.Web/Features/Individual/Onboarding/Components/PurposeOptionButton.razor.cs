/*
 * Renders one selectable purpose option as a button showing its image and name. Clicking
 * dispatches a save request carrying the option's Value, and the highlight is computed from the
 * onboarding state's SelectedPlatformPurpose, so the button shows as chosen only once the store
 * reflects the new selection. Several instances can sit side by side, each comparing against the
 * same stored selection.
 */
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Onboarding.Actions.SavePlatformPurpose;
using DorvoVan.UI.State.Features.Individual.Onboarding.Models;
using DorvoVan.UI.State.Features.Individual.Onboarding.Store;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Onboarding.Components;

public class PurposeOptionButton : StatefulComponent
{
    [Parameter]
    public required PlatformPurposeOption PlatformPurpose { get; set; }

    [Inject]
    public required IState<OnboardingState> OnboardingState { get; set; }

    [Inject]
    public required IDispatcher Dispatcher { get; set; }

    private void SelectOption()
    {
        // Sends only the option's Value, not the whole option.
        Dispatcher.Dispatch(new SavePlatformPurposeRequest(PlatformPurpose.Value));
    }

    private string PurposeOptionClasses =>
        $"px-12 py-8 border rounded cursor-pointer transition duration-200 flex flex-col items-center {PurposeOptionSelectedClasses}";

    /// <summary>
    /// A match with the stored selection gets a primary border; any other option gets a grey border
    /// with hover and focus styles.
    /// </summary>
    private string PurposeOptionSelectedClasses =>
        OnboardingState.Value.SelectedPlatformPurpose == PlatformPurpose.Value
            ? "border-primary-400"
            : "border-gray-200 hover:border-gray-400 focus:ring-primary-200 focus:ring";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", PurposeOptionClasses);
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SelectOption));

        // Rounded image
        builder.OpenElement(3, "img");
        builder.AddAttribute(4, "src", PlatformPurpose.Url);
        builder.AddAttribute(5, "alt", PlatformPurpose.Name);
        builder.AddAttribute(6, "class", "h-20 w-20 rounded-full");
        builder.CloseElement();
        builder.AddMarkupContent(7, "\n\n    ");

        // Name
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "text-gray-950 mt-3.5 text-center text-xl weight-normal break-words");
        // The name is repeated as a title so it shows as a tooltip on hover, and the image above
        // uses it as alt text.
        builder.AddAttribute(10, "title", PlatformPurpose.Name);
        builder.AddContent(11, PlatformPurpose.Name);
        builder.CloseElement();

        builder.CloseElement();
    }
}
