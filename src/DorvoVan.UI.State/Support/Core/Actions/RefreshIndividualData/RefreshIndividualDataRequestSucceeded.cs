/*
 * A marker action dispatched after both projection syncs have completed.
 */
namespace DorvoVan.UI.State.Features.Support.Core.Actions.RefreshIndividualData;

public record RefreshIndividualDataRequestSucceeded;
