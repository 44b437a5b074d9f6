using System.Text;
using DorvoVan.Stubs.Backend.Bff;
using Newtonsoft.Json;

namespace DorvoVan.Stubs.Backend.Api.Users;

/// <summary>
/// Request and response helpers of the user, billing, platform, asset and price stand-ins: bodies
/// are read and written with Newtonsoft.Json, as the generated clients do, so the 005 DTOs'
/// JsonProperty names and enum converters apply on both sides.
/// </summary>
public static class ServiceHttp
{
    public static IResult Json(object? value, int statusCode = StatusCodes.Status200OK) =>
        Results.Text(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8, statusCode);

    public static async Task<T> ReadAsync<T>(HttpRequest request) where T : new()
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        return string.IsNullOrWhiteSpace(text) ? new T() : JsonConvert.DeserializeObject<T>(text) ?? new T();
    }

    public static AccountStore Accounts(HttpContext context) => context.RequestServices.GetRequiredService<AccountStore>();

    /// <summary>The account of the user who signed in (not the one operated while impersonating).</summary>
    public static Account? SignedIn(HttpContext context) =>
        context.User.GetSignedInUserId() is { } id ? Accounts(context).Get(id) : null;

    /// <summary>Support staff and admins may work on any user's data.</summary>
    public static bool IsStaff(HttpContext context) => SignedIn(context)?.Role is "support" or "admin";

    /// <summary>The user in the URL is the signed-in or the operated user, or the caller is staff.</summary>
    public static bool MayAccessUser(HttpContext context, string userId) =>
        IsStaff(context)
        || string.Equals(context.User.GetUserId()?.ToString(), userId, StringComparison.OrdinalIgnoreCase)
        || string.Equals(context.User.GetSignedInUserId()?.ToString(), userId, StringComparison.OrdinalIgnoreCase);

    /// <summary>The individual in the URL is the one the session operates, one the agent may open, or the caller is staff.</summary>
    public static bool MayAccessIndividual(HttpContext context, Guid individualId)
    {
        if (context.User.GetIndividualId() == individualId || IsStaff(context))
            return true;
        return context.User.GetAgentId() is { } agentId && Accounts(context).AgentHasAccess(agentId, individualId);
    }
}
