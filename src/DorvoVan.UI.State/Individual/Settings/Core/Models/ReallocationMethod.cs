/*
 * Describes a reallocation method ordered by Value, with a shared OptOutValue of 10.
 */
namespace DorvoVan.UI.State.Features.Individual.Settings.Core.Models;

public record ReallocationMethod : IComparable<ReallocationMethod>
{
    /// <summary>
    /// The field is static and not readonly, so any assignment changes it for every user.
    /// </summary>
    public static int OptOutValue = 10;
    public int Value { get; init; }
    public string Name { get; init; }
    public string Description { get; init; }
    public int CompareTo(ReallocationMethod? other)
    {
        return other is null ? 1 : Value.CompareTo(other.Value);
    }

    /// <summary>
    /// Name and Description start as empty strings, so neither is null unless an initializer sets
    /// it to null.
    /// </summary>
    public ReallocationMethod()
    {
        Description = string.Empty;
        Name = string.Empty;
    }
}
