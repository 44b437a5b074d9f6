/*
 * Empty signal asking for the missing basis troubleshooting popup to be hidden.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Actions.HideMCBTroubleshootPopup;

public record HideMCBTroubleshootPopupAction;
