/*
 * Builds the local OverviewValues summary from a report summary response. Income categories such
 * as airdrop, staking, mining, interest, rewards and gifts are looked up by classification in the
 * response's per-transaction-type totals through the GetClassificationValue helper. Each lookup
 * yields a BigDecimal plus a taxable flag. Other income, long and short term gains, total loss and
 * total profit are instead parsed straight from their own response fields as plain BigDecimals.
 */
using DorvoVan.Numerics;
using DorvoVan.TransactionModel;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.Individual.Report.Models;
using RemoteOverviewValuesResponse = DorvoVan.UI.API.Clients.ReportService.ReportSummaryResponse;
using DorvoVan.UI.Common.Extensions;

namespace DorvoVan.UI.State.Features.Individual.Report.Adapters;

public class OverviewValuesAdapter : IAdapter<OverviewValues, RemoteOverviewValuesResponse>
{
    public OverviewValues ToLocal(RemoteOverviewValuesResponse remote)
    {
        // Uses the string form of the classification's Value as the dictionary key. On a hit it
        // parses the stored total with ParseBigDecimal and carries over its IsTaxable flag.
        DynamicOverviewValue GetClassificationValue(Classification classification)
        {
            if (remote.TotalsPerTransactionType is not null
                && remote.TotalsPerTransactionType.TryGetValue(classification.Value.ToString(),
                                                               out var transactionTypeTotal))
            {
                return new DynamicOverviewValue
                {
                    Value = transactionTypeTotal!.Value.ParseBigDecimal(),
                    IsTaxable = transactionTypeTotal.IsTaxable
                };
            }

            // A null dictionary or a missing key gives zero marked as taxable. For example, a
            // response with no staking entry yields Staking with Value 0 and IsTaxable true.
            return new DynamicOverviewValue { Value = BigDecimal.Zero, IsTaxable = true };
        }

        // Other is a bare BigDecimal read from OtherIncome, not a DynamicOverviewValue, so it has
        // no taxable flag of its own.
        var localEntity = new OverviewValues
        {
            Airdrop = GetClassificationValue(Classifications.AirdropIncome),
            Forks = GetClassificationValue(Classifications.HardForkIncome),
            Mining = GetClassificationValue(Classifications.MiningIncome),
            Staking = GetClassificationValue(Classifications.StakingIncome),
            Other = remote.OtherIncome.ParseBigDecimal(),
            Income = GetClassificationValue(Classifications.Income),
            Interest = GetClassificationValue(Classifications.InterestIncome),
            IncomingGifts = GetClassificationValue(Classifications.IncomingGift),
            OutgoingGifts = GetClassificationValue(Classifications.OutgoingGift),
            Reward = GetClassificationValue(Classifications.Reward),
            RoyaltyIncome = GetClassificationValue(Classifications.RoyaltyIncome),
            LongTermCapitalGain = remote.LongTermGain.ParseBigDecimal(),
            ShortTermCapitalGain = remote.ShortTermGain.ParseBigDecimal(),
            TotalLoss = remote.TotalLoss.ParseBigDecimal(),
            TotalProfit = remote.TotalProfit.ParseBigDecimal()
        };

        return localEntity;
    }

    public RemoteOverviewValuesResponse ToRemote(OverviewValues local)
    {
        throw new NotImplementedException();
    }
}
