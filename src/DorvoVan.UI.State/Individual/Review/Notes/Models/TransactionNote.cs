/*
 * Immutable client-side note record; every field except author name and creation time must be set
 * when creating one.
 */
namespace DorvoVan.UI.State.Features.Individual.Review.Notes.Models;

/// <summary>
/// Client-side model for a note/comment.
/// </summary>
public record TransactionNote
{
    public required Guid Id { get; init; }

    public required string Body { get; init; }

    /// <summary>
    /// Not required, so it may be left unset and read as null.
    /// </summary>
    public string AuthorName { get; init; }

    public required string AuthorUserRole { get; init; }

    public required string AuthorUserId { get; init; }

    /// <summary>
    /// Notes are sorted by this value when read per transaction.
    /// </summary>
    public DateTimeOffset CreatedAt { get; init; }
}
