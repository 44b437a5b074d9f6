namespace DorvoVan.TransactionModel;

/// <summary>
/// A transaction classification. Two instances are equal when their Value (the classification
/// id) is equal, so a classification built from server data matches the one in
/// <see cref="Classifications"/>.
/// </summary>
public sealed class Classification : IEquatable<Classification>
{
    public Classification(int value, string name)
    {
        Value = value;
        Name = name;
    }

    public int Value { get; }

    public string Name { get; }

    public bool Equals(Classification? other) => other is not null && Value == other.Value;

    public override bool Equals(object? obj) => obj is Classification other && Equals(other);

    public override int GetHashCode() => Value;

    public override string ToString() => Name;

    public static bool operator ==(Classification? left, Classification? right) =>
        left is null ? right is null : left.Equals(right);

    public static bool operator !=(Classification? left, Classification? right) => !(left == right);
}
