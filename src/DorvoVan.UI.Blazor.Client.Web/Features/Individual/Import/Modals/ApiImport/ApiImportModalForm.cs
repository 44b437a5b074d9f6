/*
 * Holds the API import form's credential entries, kept in schema-token order, and the optional
 * import start date set by the modal.
 */
using System.Collections.Generic;
using System.Linq;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Modals.ApiImport;

public class ApiImportModalForm
{
    public readonly List<ApiImportCredential> Credentials;
    public DateTimeOffset? ImportStartDate { get; private set; }
    /// <summary>
    /// Either constructor builds a new list sorted by each entry's schema token Order.
    /// </summary>
    public ApiImportModalForm(ApiImportModalForm form) => Credentials = form.Credentials.OrderBy(o => o.CredentialSchemaToken?.Order).ToList();
    public ApiImportModalForm(IEnumerable<ApiImportCredential> credentials) => Credentials = credentials.OrderBy(o => o.CredentialSchemaToken?.Order).ToList();
    internal void SetImportStartDate(DateTimeOffset? importStartDate) => ImportStartDate = importStartDate;
}
