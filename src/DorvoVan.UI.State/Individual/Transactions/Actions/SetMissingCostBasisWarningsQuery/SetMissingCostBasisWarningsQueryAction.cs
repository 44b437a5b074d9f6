/*
 * Missing-cost-basis warnings query change; all its fields come from SetQueryActionBase.
 */
using DorvoVan.UI.State.Features.Individual.Transactions.Actions.Base;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetMissingCostBasisWarningsQuery;

public record SetMissingCostBasisWarningsQueryAction : SetQueryActionBase;
