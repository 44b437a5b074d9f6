/*
 * Converts a nullable messaging ImportMethod back to the UI's ImportMethodType. FileUpload maps to
 * File and ApiConnection maps to API. Null, Unknown and any value not listed fall through to
 * ImportMethodType.Unknown.
 */
using DorvoVan.Messaging.TransactionsService.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Enums;
using DorvoVan.UI.State.Features.Individual.Import.Core.Extensions;

namespace DorvoVan.UI.State.Features.Individual.Import.Core.Extensions;

public static class MessagingImportMethodExtensions
{
  public static ImportMethodType ToAppImportMethodType(this ImportMethod? method)
  {
    return method switch
    {
      ImportMethod.FileUpload => ImportMethodType.File,
      ImportMethod.ApiConnection => ImportMethodType.API,
      ImportMethod.OAuth => ImportMethodType.OAuth,
      ImportMethod.Blockchain => ImportMethodType.Blockchain,
      ImportMethod.Partner => ImportMethodType.Partner,
      ImportMethod.Manual => ImportMethodType.Manual,
      _ => ImportMethodType.Unknown
    };
  }
}
