namespace DorvoVan.UI.Common.Constants;

public static class Constants
{
    /// <summary>
    /// Bounds of the dates a transaction may carry.
    /// </summary>
    public static class Dates
    {
        /// <summary>
        /// The day the first block of the first blockchain was mined (3 January 2009, UTC).
        /// </summary>
        public static readonly DateTimeOffset MinimumTransactionDate = new(2009, 1, 3, 0, 0, 0, TimeSpan.Zero);

        /// <summary>
        /// Now: a transaction cannot lie in the future.
        /// </summary>
        public static DateTimeOffset MaximumTransactionDate => DateTimeOffset.UtcNow;
    }
}
