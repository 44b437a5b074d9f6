using System.Collections.Generic;

namespace DorvoVan.UI.Infrastructure.Analytics.Abstractions;

/// <summary>
/// User identity sent on Identify.
/// </summary>
public interface IAnalyticsIdentity
{
    string GetUserId();

    string GetEmail();

    /**
        * Any additional arguments used for identifying a user
        */
    IDictionary<string, object> Arguments();
}
