/*
 * Copies the loaded individual's profile into state, merges experiments by id and marks the
 * individual as loaded.
 */
using System.Collections.Immutable;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;

namespace DorvoVan.UI.State.Features.Individual.Core.Actions.LoadIndividual;
public class LoadIndividualReducer : Reducer<IndividualState, LoadIndividualAction>
{
   public override IndividualState Reduce(IndividualState state, LoadIndividualAction action)
   {
       // SetItems overwrites experiments with matching ids and keeps the others; null Experiments
       // leaves them unchanged. Duplicate ExperimentIds in the action make ToDictionary throw.
       var updateFields = state with
       {
           IndividualId = action.Individual.IndividualId,
           FirstName = action.Individual.FirstName,
           LastName = action.Individual.LastName,
           CultureInfo = action.Individual.CultureInfo,
           TimeZone = action.Individual.TimeZone,
           FiatCurrency = action.Individual.FiatCurrency,
           IndividualUserId = action.Individual.IndividualUserId,
           Experiments = state.Experiments.SetItems(action.Experiments?
               .ToDictionary(o => o.ExperimentId!, o => o)!
                                                        ?? new Dictionary<string, Experiment>())
       };

       // Set on the new copy after the with expression, so the previous state object keeps its old
       // value.
       updateFields.LoadingValue = LoadingValue.Loaded;

       return updateFields;
   }
}
