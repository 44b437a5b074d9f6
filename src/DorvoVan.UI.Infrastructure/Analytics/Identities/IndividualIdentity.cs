/*
 * An IAnalyticsIdentity for individuals. GetUserId supplies the user id for the identify call, and
 * Arguments builds traits with email, Id under IndividualId, and a fixed User Type of Individual.
 * A null Email or Id is stored as a null value.
 */
using DorvoVan.UI.Infrastructure.Analytics.Abstractions;

namespace DorvoVan.UI.Infrastructure.Analytics.Identities;

public class IndividualIdentity : IAnalyticsIdentity
{
  public string? UserId { get; init; }
  public string? Email { get; init; }
  public string? Id { get; init; }

  public string? GetUserId()
  {
    return UserId;
  }

  public string? GetEmail()
  {
    return Email;
  }

  public IDictionary<string, object> Arguments()
  {
    return new Dictionary<string, object>
    {
      { "email", Email! },
      { "IndividualId", Id! },
      { "User Type", "Individual" },
    };
  }
}
