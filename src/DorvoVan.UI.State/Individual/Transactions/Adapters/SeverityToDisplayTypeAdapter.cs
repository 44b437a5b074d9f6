/*
 * Converts warning severities from the transactions service into display types, one way only:
 * Information, Warning and Error become Info, Warning and Danger.
 */
using DorvoVan.UI.API.Clients.TransactionsService;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Abstractions;
using System;

namespace DorvoVan.UI.State.Features.Individual.Transactions.Adapters
{
    public class SeverityToDisplayTypeAdapter : IAdapter<DisplayType, WarningSeverity>
    {
        public DisplayType ToLocal(WarningSeverity remote)
        {
            // Any severity not listed, including a value outside the enum, falls back to Info
            // instead of throwing.
            return remote switch
            {
                WarningSeverity.Information => DisplayType.Info,
                WarningSeverity.Warning => DisplayType.Warning,
                WarningSeverity.Error => DisplayType.Danger,
                _ => DisplayType.Info,
            };
        }

        public WarningSeverity ToRemote(DisplayType local)
        {
            throw new NotSupportedException();
        }
    }
}
