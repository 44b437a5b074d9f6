/*
 * Starts a discount-code creation; a caller can await Result to learn whether the request
 * succeeded.
 */
namespace DorvoVan.UI.State.Features.Global.Billing.Actions.AddDiscountCode;

using Abstractions;
using System.Diagnostics.CodeAnalysis;

public record AddDiscountCodeActionRequest : IActionResult<bool>
{
    public required string Code { get; init; }

    public required double Percent { get; init; }

    public TaskCompletionSource<bool> Result { get; init; } = new ();
}
