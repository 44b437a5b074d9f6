/*
 * Renders an unlabelled year drop-down inside an EditForm. The options are an "All Years" entry
 * with value 0, placed first, followed by each year in AvailableYears. The value shown comes from
 * SelectedYear. A new pick is passed to the parent through OnSelectionChanged and is not stored
 * here, so choosing "All Years" reports 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Linq.Expressions;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select;
using DorvoVan.UI.Blazor.Components.Common.Inputs.Select.Models;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components.ImportPane.Transactions
{
    public class TransactionYear : StatefulComponent
    {
        /// <summary>
        /// An immutable set of valid years to use as options in the year select.
        /// </summary>
        [Parameter] public IImmutableSet<int> AvailableYears { get; set; } = ImmutableHashSet<int>.Empty;
        /// <summary>
        /// The year currently shown. A value of 0 selects the "All Years" entry, and the parent
        /// must feed each change back in for the display to update.
        /// </summary>
        [Parameter] public int SelectedYear { get; set; }
        [Parameter] public EventCallback<int> OnSelectionChanged { get; set; }

        /// <summary>
        /// This is the value reported when "All Years" is chosen. Because it is a single shared
        /// instance, the same option object is prepended on every rebuild.
        /// </summary>
        private SelectOptionValue<int, SelectOptionData> _selectAllValue = new()
        {
            DisplayValue = "All Years",
            Value = 0
        };

        private FormModel _formModel { get; set; } = new();

        /// <summary>
        /// This is rebuilt on each read, and each option is keyed by its own year. For example, a
        /// set holding years y1 and y2 yields keys 0, y1 and y2, with "All Years" added first. An
        /// empty AvailableYears, which is the default, leaves only "All Years". A 0 inside the set
        /// would duplicate the "All Years" key and make ToDictionary throw.
        /// </summary>
        private Dictionary<int, SelectOptionValue<int, SelectOptionData>> SortOptions =>
            AvailableYears.Select(a =>
                new SelectOptionValue<int, SelectOptionData>
                {
                    DisplayValue = a.ToString(),
                    Value = a
                }).Prepend(_selectAllValue).ToDictionary(o => o.Value, o => o);

        /// <summary>
        /// This has the same structure as the sort picker. The differences are the int-typed
        /// select, no visible label, and the Tailwind "!w-fit" class, which forces the select to
        /// its content width.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenComponent<EditForm>(1);
            builder.AddComponentParameter(2, "Model", _formModel);
            builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<Select<int, int, SelectOptionData>>(4);
                formBuilder.AddComponentParameter(5, "Options", SortOptions);
                formBuilder.AddComponentParameter(6, "Value", SelectedYear);
                // The callback receives the picked key directly, whether that is a year or 0 for
                // "All Years".
                formBuilder.AddComponentParameter(7, "ValueChanged", EventCallback.Factory.Create<int>(this, OnSelectionChanged));
                formBuilder.AddComponentParameter(8, "ValueExpression", (Expression<Func<int>>)(() => SelectedYear));
                formBuilder.AddComponentParameter(9, "ShowValidation", false);
                formBuilder.AddComponentParameter(10, "ShowLabel", false);
                formBuilder.AddComponentParameter(11, "Class", "!w-fit");
                formBuilder.AddComponentParameter(12, "Placeholder", string.Empty);
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Model type required by the EditForm. The select is bound to the SelectedYear parameter,
        /// not to this model.
        /// </summary>
        public class FormModel
        {
            public int SelectedYear { get; set; }
        }
    }
}
