// ReSharper disable once CheckNamespace
namespace DorvoVan.UI.State.Models;

/// <summary>
/// Outcome of an operation: a success flag plus an optional message that defaults to null.
/// </summary>
public record ActionResult(bool IsSuccess, string? Message = null)
{
    public bool IsSuccess { get; init; } = IsSuccess;

    public string? Message { get; init; } = Message;
}
