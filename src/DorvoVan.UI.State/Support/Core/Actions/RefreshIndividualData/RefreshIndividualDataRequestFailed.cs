/*
 * A marker action dispatched after a refresh fails with an API, cancellation or HTTP error.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.RefreshIndividualData;

public record RefreshIndividualDataRequestFailed;
