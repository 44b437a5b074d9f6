/*
 * FluentValidation helpers that classify a form record by its exact tag set, plus rule extensions
 * that reject lists containing such records. Each Is predicate requires one named tag plus Rewards
 * and nothing else, so a record carrying a third tag matches none of them. NoDebits and NoCredits
 * attach Must rules with fixed messages to any IList<TRecord> property of AddTransactionForm.
 */
using System.Linq;

using DorvoVan.UI.Common.Enums;

using FluentValidation;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.AddTransactionModal
{
    internal static class AddTransactionFormValidatorExtensions
    {
        /// <summary>
        /// Because Tags is a set, a count of 2 means exactly these two tags;
        /// {DisposalOrLossOfCoins, Rewards} is true, and adding any other tag makes it false.
        /// </summary>
        internal static bool IsSimpleDebit( this TRecord record )
            => record.HasTag( Tag.DisposalOrLossOfCoins ) &&
               record.HasTag( Tag.Rewards ) &&
               record.Tags.Count is 2;

        internal static bool IsSimpleCredit( this TRecord record )
            => record.HasTag( Tag.AcquisitionOfCoins ) &&
               record.HasTag( Tag.Rewards )            &&
               record.Tags.Count is 2;

        internal static bool IsPlatformFee( this TRecord record )
            => record.HasTag( Tag.PlatformFees ) &&
               record.HasTag( Tag.Rewards )      &&
               record.Tags.Count is 2;

        internal static bool IsNetworkFee( this TRecord record )
            => record.HasTag( Tag.NetworkFees ) &&
               record.HasTag( Tag.Rewards )     &&
               record.Tags.Count is 2;

        /// <summary>
        /// All returns true for an empty list, so an empty list passes this rule.
        /// </summary>
        public static IRuleBuilderOptions<AddTransactionForm, System.Collections.Generic.IList<TRecord>> NoDebits(
            this IRuleBuilder<AddTransactionForm, System.Collections.Generic.IList<TRecord>> ruleBuilder )
            => ruleBuilder
               .Must( o => o.All( r => !r.IsSimpleDebit() ) )
               .WithMessage( "Sent Assets must not contain any records." );

        public static IRuleBuilderOptions<AddTransactionForm, System.Collections.Generic.IList<TRecord>> NoCredits(
            this IRuleBuilder<AddTransactionForm, System.Collections.Generic.IList<TRecord>> ruleBuilder )
            => ruleBuilder
               .Must( o => o.All( r => !r.IsSimpleCredit() ) )
               .WithMessage( "Received Assets must not contain any records." );
    }
}
