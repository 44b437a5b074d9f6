/*
 * Request that starts loading the individual state, carrying the caller's claim list, whose
 * parameter is marked with a DependsOn attribute naming ClaimList.
 */
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Attributes;
using JetBrains.Annotations;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.LoadIndividual;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
[PublicAPI]
public record LoadIndividualRequestAction(
    [DependsOn(nameof(ClaimList))] ClaimList ClaimList) 
    : ILoadAction<UI.State.Features.Individual.Core.Store.IndividualState>;
