/*
 * Shared base for filter components, adding a callback raised with the toggled value of type T.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Filters;

public abstract class TypeFilterBase<T> : StatefulComponent
{
    [Parameter] public EventCallback<T> OnToggled { get; set; }
}
