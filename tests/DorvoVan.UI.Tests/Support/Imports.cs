using System.Globalization;
using System.Text;
using DorvoVan.UI.API.Clients.FileImporterService;
using DorvoVan.UI.API.Clients.TransactionsService;
using ApiDecimal = DorvoVan.UI.API.Clients.TransactionsService.Decimal;
using Classification = DorvoVan.TransactionModel.Classification;

namespace DorvoVan.UI.Tests.Support;

/// <summary>Imports a CSV (date,type,asset,amount,price,fee,description) the way the client does: account, import token, file upload.</summary>
public static class Imports
{
    public const string Header = "date,type,asset,amount,price,fee,description";

    /// <summary>Creates an account and imports the rows into it; gives the account and the import token once it stopped working.</summary>
    public static async Task<(CryptoPlatformAccountDTO Account, ImportToken Token)> ImportCsvAsync(this SignedInUser user, params string[] rows)
    {
        var account = await new TransactionsServiceClient(user.Http)
            .CreateAccountAsync(user.IndividualId!.Value, new CreateAccountCommand { PlatformId = (int)SupportedPlatform.BINANCE });
        return (account, await user.ImportFileAsync(account.Id, string.Join('\n', [Header, .. rows])));
    }

    public static async Task<ImportToken> ImportFileAsync(this SignedInUser user, Guid accountId, string csv)
    {
        var individualId = user.IndividualId!.Value;
        var transactions = new TransactionsServiceClient(user.Http);
        var token = await transactions.CreateImportTokenAsync(individualId,
            new CreateImportTokenCommand { PlatformAccountId = accountId, ImportMethod = ImportMethod.File });
        await new FileImporterServiceClient(user.Http).ImportAsync(individualId, token.Id,
            new FileParameter(new MemoryStream(Encoding.UTF8.GetBytes(csv)), "transactions.csv", "text/csv"), "UTC");
        return await WaitAsync(transactions, individualId, token.Id);
    }

    /// <summary>Adds a transaction by hand as the Add Transaction form sends it: amounts by asset, no prices; gives its id.</summary>
    public static Task<long> AddTransactionAsync(this SignedInUser user, Guid accountId, string time, Classification classification,
        params (string Asset, decimal Amount)[] records)
    {
        var timestamp = new Timestamp { Seconds = DateTimeOffset.Parse(time, CultureInfo.InvariantCulture).ToUnixTimeSeconds() };
        return new TransactionsServiceClient(user.Http).CreateTransactionAsync(user.IndividualId!.Value, accountId, new CreateTransactionCommand
        {
            Transaction = new UI.API.Clients.TransactionsService.TransactionModel
            {
                Classification = new ClassificationReference { Identifier = classification.Value },
                Records = records.Select((r, i) => (Key: i.ToString(CultureInfo.InvariantCulture), Record: new Record
                {
                    Tag = r.Amount < 0 ? Tag.Debit : Tag.Credit, AssetId = r.Asset, Timestamp = timestamp,
                    Amount = new ApiDecimal { ValueStr = r.Amount.ToString(CultureInfo.InvariantCulture) },
                })).ToDictionary(x => x.Key, x => x.Record),
            },
        });
    }

    /// <summary>Reads the import token until it has ended or waits for an answer.</summary>
    public static async Task<ImportToken> WaitAsync(TransactionsServiceClient transactions, Guid individualId, Guid tokenId)
    {
        for (var i = 0; ; i++)
        {
            var token = await transactions.GetImportTokenAsync(individualId, tokenId);
            if (token.State is not (ImportState.Created or ImportState.Importing) || i == 100)
                return token;
            await Task.Delay(100);
        }
    }
}
