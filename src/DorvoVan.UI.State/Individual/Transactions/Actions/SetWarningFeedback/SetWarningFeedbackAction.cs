/*
 * One vote on whether a warning for an asset was helpful.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.SetWarningFeedback;

public record SetWarningFeedbackAction(string AssetId, string WarningType, string WarningId, bool Feedback);
