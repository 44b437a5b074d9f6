/*
 * Label categories. Other comes first and is the default value.
 */
namespace DorvoVan.UI.State.Features.Individual.Transactions.Enums;

public enum LabelType
{
    Other,
    CentralizedExchange,
    DAO,
    Fund,
    LendingProtocol,
    BridgingProtocol
}
