/*
 * Declares the header link container as a StatefulComponent and gives it the state loader for
 * IndividualState.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Layouts.Individual.Header.Navigation;

public partial class HeaderNavLinks : StatefulComponent
{
    [Inject] public required IStateLoader<IndividualState> IndividualState { get; set; }
}
