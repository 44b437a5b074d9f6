/*
 * Holds the editable choice for each ticker. The keyed constructor starts every given ticker with
 * no asset and no skip, and the parameterless one starts empty.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Realtime.Features.Shared.IndeterminateTickers;

public class IndeterminateTickersFormModel
{
    public IndeterminateTickersFormModel()
    {
        IndeterminateTickerSymbols = new Dictionary<string, TickerSymbolSelection>();
    }
    
    public IndeterminateTickersFormModel(IEnumerable<string> keys)
    {
        IndeterminateTickerSymbols = keys.ToDictionary(y => y, _ => new TickerSymbolSelection(string.Empty, false));
    }
    
    public Dictionary<string, TickerSymbolSelection> IndeterminateTickerSymbols { get; }
}
