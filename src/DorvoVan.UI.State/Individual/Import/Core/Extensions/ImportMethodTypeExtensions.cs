/*
 * Converts the UI's ImportMethodType into the messaging ImportMethod enum. File maps to
 * FileUpload, API maps to ApiConnection, and the other named values map to members of the same
 * name; any unlisted value becomes Unknown.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Extensions;

public static class ImportMethodTypeExtensions
{
  public static ImportMethod ToMessagingImportMethod(this ImportMethodType importMethodType)
  {
    return importMethodType switch
    {
      ImportMethodType.Unknown => ImportMethod.Unknown,
      ImportMethodType.File => ImportMethod.FileUpload,
      ImportMethodType.API => ImportMethod.ApiConnection,
      ImportMethodType.OAuth => ImportMethod.OAuth,
      ImportMethodType.Blockchain => ImportMethod.Blockchain,
      ImportMethodType.Partner => ImportMethod.Partner,
      ImportMethodType.Manual => ImportMethod.Manual,
      _ => ImportMethod.Unknown,
    };
  }
}
