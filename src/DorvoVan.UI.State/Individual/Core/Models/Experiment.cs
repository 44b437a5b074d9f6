using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.State.Features.Individual.Core.Models;

/// <summary>
///     Data class to store information about feature flag experiment variations.
/// </summary>
public record Experiment
{
    /// <summary>
    /// Both ids are required, so an experiment entry can never exist without a variant to compare
    /// against Control.
    /// </summary>
    public required string ExperimentId { get; init; }
    public required string VariantId { get; init; }

    public abstract class Constants
    {
        public const string PortfolioTrackingBeta = "portfolio_tracking_beta";
        public const string PortfolioTracking = "portfolio_tracking";
        /// <summary>
        /// Variant id meaning the control group, which IsPartOfExperiment treats as not enrolled.
        /// </summary>
        public const string Control = "control";
    }
}
