/*
 * Walks the user through six image-and-text steps, one at a time. OnInitialized selects the first
 * step, and each click on the button advances _selectedStep by one Index until the last step,
 * where the click raises OnComplete instead. Every render emits all six images and hides the
 * unselected ones with a CSS class, shows only the selected description, and draws one indicator
 * bar per step, widening the selected one. AppConfig must be injected before _steps is read,
 * because two descriptions interpolate AppDisplayName.
 */
using System.Collections.Generic;
using System.Linq;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Infrastructure.Configuration.Abstractions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Classify.Modals.EducationModal;

public class EducationSteps : ComponentBase
{
    [Parameter]
    public EventCallback OnComplete { get; set; }

    [Inject]
    public IAppConfig AppConfig { get; set; }

    /// <summary>
    /// This is an expression-bodied property, so every read builds a new list with new Step
    /// objects. Steps are therefore compared by Index, never by reference. Each Index must equal
    /// the step's list position, because HandleNextClicked uses Index + 1 as a list index.
    /// </summary>
    private List<Step> _steps => [
        new Step
        {
            Index = 0,
            ImageUrl = "/assets/individual/classify/education_step_1.svg",
            AltText = "Learn Classification Step One",
            Description = "All cryptocurrency wallet deposits and withdrawals appear in the same way on the blockchain."
        },
        new Step
        {
            Index = 1,
            ImageUrl = "/assets/individual/classify/education_step_2.svg",
            AltText = "Learn Classification Step Two",
            Description = "However, specific deposits and withdrawals are not treated the same for your taxes."
        },
        new Step
        {
            Index = 2,
            ImageUrl = "/assets/individual/classify/education_step_3.svg",
            AltText = "Learn Classification Step Three",
            Description = "Deposits such as mining or staking rewards, earned interest, and gifts need to be distinguished from other wallet deposits."
        },
        new Step
        {
            Index = 3,
            ImageUrl = "/assets/individual/classify/education_step_4.svg",
            AltText = "Learn Classification Step Four",
            Description = "Similarly, withdrawals from wallets like paying for something in crypto or sending a gift to a friend need to be classified."
        },
        new Step
        {
            Index = 4,
            ImageUrl = "/assets/individual/classify/education_step_5.svg",
            AltText = "Learn Classification Step Five",
            Description = $"{AppConfig.AppDisplayName} automatically classifies your deposits and withdrawals when possible, but in some cases, you may need to manually classify others."
        },
        new Step
        {
            Index = 5,
            ImageUrl = "/assets/individual/classify/education_step_6.svg",
            AltText = "Learn Classification Step Six",
            Description = $"This helps {AppConfig.AppDisplayName} figure out what crypto was earned as income vs. what crypto was merely transferred from one wallet you own to another."
        },
    ];

    private Step _selectedStep;

    /// <summary>
    /// With six steps, only Index 5 (Count 6 minus 1) counts as last.
    /// </summary>
    private bool IsLastStep => _selectedStep.Index == _steps.Count - 1;

    private string ButtonText => (IsLastStep) switch
    {
        false => "Next",
        true => "Okay, got it!"
    };

    /// <summary>
    /// On the last step the click raises OnComplete without awaiting it and leaves the selection on
    /// that step. On any other step it only moves the selection forward.
    /// </summary>
    private void HandleNextClicked()
    {
        if (IsLastStep)
        {
            OnComplete.InvokeAsync();
            return;
        }

        // For example, from Index 2 this reads _steps[3]. The selection now points into a freshly
        // built list, which is harmless because only Index is compared.
        _selectedStep = _steps[_selectedStep.Index + 1];
    }

    /// <summary>
    /// All images stay in the DOM. The selected one gets no extra class, and the rest get "hidden",
    /// so switching steps only changes classes.
    /// </summary>
    private string ImageClasses(int index)
    {
        string visibilityClass = (index == _selectedStep.Index) switch
        {
            true => "",
            false => "hidden"
        };

        return $"mb-4 w-full h-56 {visibilityClass}";
    }

    /// <summary>
    /// The selected bar is w-5 in primary colour and the others are w-1 in gray. The transition
    /// classes animate width and colour over AnimationDuration._300 when the selection moves.
    /// </summary>
    private string IndicatorClass(Step step)
    {
        string activeClass = (step.Index == _selectedStep.Index) switch
        {
            true => "w-5 bg-primary-400",
            false => "w-1 bg-gray-300"
        };

        return $"{activeClass} h-1 rounded mx-1.5 transition transition-width ease-in-out transition-color {AnimationDuration._300}";
    }

    protected override void OnInitialized()
    {
        base.OnInitialized();

        // BuildRenderTree and the class helpers all read _selectedStep, so it must be set here,
        // before the first render, starting at Index 0.
        _selectedStep = _steps.First();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "flex flex-col");

        // Sequence numbers 2–5 repeat on each pass, as Blazor allows for loop bodies. The images
        // differ only in class, src and alt.
        foreach (Step step in _steps)
        {
            string imageClasses = ImageClasses(step.Index);
            builder.OpenElement(2, "img");
            builder.AddAttribute(3, "class", imageClasses);
            builder.AddAttribute(4, "src", step.ImageUrl);
            builder.AddAttribute(5, "alt", step.AltText);
            builder.CloseElement();
        }

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "text-lg text-gray-950 font-normal text-center mx-7");
        // Only the selected step's text is rendered, so the description swaps while the images are
        // merely shown or hidden.
        builder.AddContent(8, _selectedStep.Description);
        builder.CloseElement();
        builder.AddMarkupContent(9, "\n\n    ");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "flex justify-center mt-5 mx-auto");
        foreach (Step step in _steps)
        {
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", IndicatorClass(step));
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(14, "\n\n    ");

        builder.OpenElement(15, "div");
        builder.AddAttribute(16, "class", "flex justify-center mt-10");
        builder.OpenComponent<Button>(17);
        builder.AddComponentParameter(18, "DisplayType", (DisplayType?)DisplayType.Primary);
        builder.AddComponentParameter(19, "Size", (Size?)Size.Small);
        builder.AddComponentParameter(20, "SuffixIcon", (IconType?)IconType.ArrowRight);
        // An EventCallback created with this as receiver re-renders this component after
        // HandleNextClicked runs, which applies the new selection and button text.
        builder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleNextClicked));
        builder.AddAttribute(22, "ChildContent", (RenderFragment)(contentBuilder =>
        {
            contentBuilder.AddContent(23, ButtonText);
        }));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Plain data for one step. Index doubles as the list position and as the key for selection and
    /// styling.
    /// </summary>
    public class Step
    {
        public int Index { get; init; }
        public string ImageUrl { get; init; }
        public string AltText { get; init; }
        public string Description { get; init; }
    }
}
