/*
 * Renders a labelled Select inside an EditForm so the user can choose a SortDirection. The options
 * are built from every value of the enum. The current choice comes from the SelectedDirection
 * parameter, and each change goes straight to the parent through OnSelectionChanged, so the parent
 * must feed the new direction back for the Select to show it.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.Linq.Expressions;
using UI.Blazor.Components.Common.Inputs.Select;
using UI.Blazor.Components.Common.Inputs.Select.Models;
using UI.Common.Enums;

public class TimestampSort : StatefulComponent
{
    [Parameter]
    public SortDirection SelectedDirection { get; set; }

    [Parameter]
    public EventCallback<SortDirection> OnSelectionChanged { get; set; }

    /// <summary>
    /// Gives the EditForm the Model it requires; the Select is bound to the SelectedDirection
    /// parameter rather than to this model.
    /// </summary>
    private FormModel _formModel { get; set; } = new FormModel();

    public class FormModel
    {
        public SortDirection SelectedDirection { get; set; }
    }

    /// <summary>
    /// Rebuilt on each access. Each enum value becomes an option keyed by its integer value and
    /// displayed by its name. Two enum names sharing one value would make ToDictionary throw on the
    /// duplicate key.
    /// </summary>
    private Dictionary<int, SelectOptionValue<SortDirection, SelectOptionData>> SortOptions =>
        Enum.GetValues(typeof(SortDirection))
            .Cast<SortDirection>()
            .Select(a => new
            {
                key = (int)a,
                option = new SelectOptionValue<SortDirection, SelectOptionData>
                {
                    DisplayValue = a.ToString(),
                    Value = a,
                },
            })
            .ToDictionary(o => o.key, o => o.option);

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", "pb-5 px-8 gap-2.5 border-b border-gray-200");
        __builder.OpenComponent<EditForm>(2);
        __builder.AddComponentParameter(3, "Model", (object)_formModel);
        __builder.AddAttribute(4, "ChildContent", (RenderFragment<EditContext>)(context => __builder2 =>
        {
            __builder2.OpenComponent<Select<SortDirection, SortDirection, SelectOptionData>>(5);
            __builder2.AddComponentParameter(6, "Options", SortOptions);
            __builder2.AddComponentParameter(7, "Value", SelectedDirection);
            // Wraps the parent's callback with this component as receiver; the selected direction
            // is passed on directly and is not stored here.
            __builder2.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<SortDirection>(this, OnSelectionChanged));
            // Points the Select at the SelectedDirection property for binding, in step with Value.
            __builder2.AddComponentParameter(9, "ValueExpression", (Expression<Func<SortDirection>>)(() => SelectedDirection));
            __builder2.AddComponentParameter(10, "Disabled", false);
            __builder2.AddComponentParameter(11, "Label", "Sort by:");
            __builder2.AddComponentParameter(12, "CssClass", string.Empty);
            __builder2.CloseComponent();
        }));
        __builder.CloseComponent();
        __builder.CloseElement();
    }
}
