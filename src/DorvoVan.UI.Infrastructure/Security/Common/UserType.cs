namespace DorvoVan.UI.Infrastructure.Security.Common;

/// <summary>
/// Empty classes for differentiating between calling context.
/// i.e. Are we calling the IUserRoleIdentityResolver with OperatingUser or OriginalUser.
/// </summary>
public class UserType
{
    /// <summary>
    /// Marker types used only as generic arguments to pick a resolver; they hold no data.
    /// </summary>
    public class Individual
    {
    }

    public class Agent
    {
    }

    public class Support
    {
    }

    public class Admin
    {
    }
}
