/*
 * Message dispatched once an individual's settings and experiment assignments are fetched,
 * carrying both already converted into local models.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using JetBrains.Annotations;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.LoadIndividual;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public record LoadIndividualAction
{
    public required IndividualSettings Individual { get; init; }
    
    public IImmutableList<Experiment> Experiments { get; init; }
}
