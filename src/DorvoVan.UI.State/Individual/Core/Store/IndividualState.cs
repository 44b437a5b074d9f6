/*
 * Fluxor state record for the signed-in individual, covering profile fields, the linked tax
 * professional, delete operation tracking, experiment assignments and a loading flag. Unload,
 * which ILoadable requires, returns a fresh Empty instance. A display name and initials are
 * derived from the name parts.
 */
using System.Collections.Immutable;
using System.Globalization;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Core.Models;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using TimeZone = DorvoVan.UI.State.Features.Individual.Settings.Core.Models.TimeZone;

namespace DorvoVan.UI.State.Features.Individual.Core.Store;

public record IndividualState : ILoadable<IndividualState>
{
    public Guid IndividualId { get; init; }
    public string IndividualUserId { get; init; }
    public string FirstName { get; init; }
    public string LastName { get; init; }
    public CultureInfo CultureInfo { get; init; }
    public TaxProfessional LinkedTaxProfessional { get; init; }
    public TimeZone TimeZone { get; init; }
    public FiatCurrency FiatCurrency { get; init; }

    public IImmutableDictionary<Guid, List<long>> DeleteOperations { get; init; }

    public ImmutableSortedSet<Guid> CompletedDeleteOperations { get; init; }

    public LoadingValue DeleteOperationRequestInProgress { get; init; }

    public bool DeleteAllTransactionOperationInProgress { get; init; }
    public ImmutableDictionary<string, Experiment> Experiments { get; init; }

    /// <summary>
    /// Unlike the other members, this has a public setter, so it can change on an existing
    /// instance.
    /// </summary>
    public LoadingValue LoadingValue { get; set; }

    /// <summary>
    /// Null or empty parts are dropped before joining, so "Ada" with "" gives "Ada" with no
    /// trailing space, and two empty parts give an empty string.
    /// </summary>
    public string FullName => string.Join(" ", new [] { FirstName, LastName }.Where(s => !string.IsNullOrEmpty(s)));

    public string Initials => FullName.GetInitials(" ");

    public IndividualState Unload() => Empty;

    /// <summary>
    /// A missing key gives false, a variant of "control" gives false, and any other variant id
    /// gives true.
    /// </summary>
    public bool IsPartOfExperiment(string experimentId) => Experiments.ContainsKey(experimentId) && Experiments[experimentId].VariantId != Experiment.Constants.Control;

    /// <summary>
    /// Each access builds a new instance through the default constructor, so the collections start
    /// empty. The initializer repeats the constructor's defaults and also marks the state Unloaded.
    /// </summary>
    public static IndividualState Empty => new()
    {
        TimeZone = new TimeZone(),
        FiatCurrency = new FiatCurrency(),
        FirstName = string.Empty,
        LastName = string.Empty,
        CultureInfo = CultureInfo.InvariantCulture,
        LoadingValue = LoadingValue.Unloaded,
        LinkedTaxProfessional = new TaxProfessional()
    };

    public IndividualState() : base()
    {
        FirstName = string.Empty;
        LastName = string.Empty;
        CultureInfo = CultureInfo.InvariantCulture;
        LinkedTaxProfessional = new TaxProfessional();
        TimeZone = new TimeZone();
        FiatCurrency = new FiatCurrency();
        DeleteOperations = ImmutableDictionary<Guid, List<long>>.Empty;
        CompletedDeleteOperations = ImmutableSortedSet<Guid>.Empty;
        Experiments = ImmutableDictionary<string, Experiment>.Empty;
    }
}
