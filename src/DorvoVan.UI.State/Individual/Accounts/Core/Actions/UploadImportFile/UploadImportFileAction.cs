/*
 * Parameters for uploading an import file to an account; dispatching it makes the upload reducer
 * mark the import state as uploading.
 */
namespace DorvoVan.UI.State.Features.Individual.Accounts.Core.Actions.UploadImportFile;

public record UploadImportFileAction {
	public Guid AccountId { get; init; }
	public Stream? Stream { get; init; }
	public string? TimeZone { get; init; }
	/// <summary>
	/// FileName is the only required member; the stream, time zone, content type and start date may
	/// be left null.
	/// </summary>
	public required string FileName { get; init; }
	public string? ContentType { get; init; }
	public DateTimeOffset? ImportStartDate { get; init; }
}
