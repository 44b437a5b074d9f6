/*
 * Renders a labelled drop-down, inside an EditForm, for choosing a sort direction. The options
 * come from every value of the SortDirection enum, and the value shown is taken from the
 * SelectedDirection parameter. A new choice is forwarded to the parent's OnSelectionChanged
 * callback and is not stored here. The drop-down therefore only shows a new choice once the parent
 * passes it back through SelectedDirection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;
using DorvoVan.UI.Common.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane.Transactions
{
    public class TransactionSort : StatefulComponent
    {
        [Parameter] public SortDirection SelectedDirection { get; set; }
        [Parameter] public EventCallback<SortDirection> OnSelectionChanged { get; set; }

        /// <summary>
        /// EditForm requires a model to render. The select is bound to the SelectedDirection
        /// parameter, not to this object.
        /// </summary>
        private FormModel _formModel { get; set; } = new();

        /// <summary>
        /// This is rebuilt on every read. Each enum member becomes an option keyed by its integer
        /// value and labelled with its name; for example, a member X with underlying value 1
        /// becomes key 1 with label "X". If two members shared an underlying value, ToDictionary
        /// would throw.
        /// </summary>
        private Dictionary<int, SelectOptionValue<SortDirection, SelectOptionData>> SortOptions =>
            Enum.GetValues(typeof(SortDirection)).Cast<SortDirection>().Select(a =>
                new
                {
                    key = (int)a,
                    option = new SelectOptionValue<SortDirection, SelectOptionData>
                    {
                        DisplayValue = a.ToString(),
                        Value = a
                    }
                }).ToDictionary(o => o.key, o => o.option);

        /// <summary>
        /// The select is nested inside the EditForm's ChildContent fragment. The EditContext
        /// argument goes unused because the binding relies on the component's own parameter.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenComponent<EditForm>(1);
            builder.AddComponentParameter(2, "Model", _formModel);
            builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<Select<SortDirection, SortDirection, SelectOptionData>>(4);
                formBuilder.AddComponentParameter(5, "Options", SortOptions);
                formBuilder.AddComponentParameter(6, "Value", SelectedDirection);
                // The parent's callback is wrapped with this component as the receiver, so a
                // picked value is forwarded unchanged. ValueExpression is supplied alongside Value
                // and ValueChanged, which is the set a bound Blazor form input expects.
                formBuilder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<SortDirection>(this, OnSelectionChanged));
                formBuilder.AddComponentParameter(8, "ValueExpression", (Expression<Func<SortDirection>>)(() => SelectedDirection));
                formBuilder.AddComponentParameter(9, "ShowValidation", false);
                formBuilder.AddComponentParameter(10, "Label", "Sort by:");
                // An empty placeholder means no prompt text is shown above the real options.
                formBuilder.AddComponentParameter(11, "Placeholder", string.Empty);
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Model type for the EditForm. Its property mirrors the parameter name but is not set by
        /// this component.
        /// </summary>
        public class FormModel
        {
            public SortDirection SelectedDirection { get; set; }
        }
    }
}
