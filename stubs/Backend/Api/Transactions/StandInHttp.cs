using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Claims;
using System.Text;
using DorvoVan.Stubs.Backend.Bff;
using Newtonsoft.Json;

namespace DorvoVan.Stubs.Backend.Api.Transactions;

/// <summary>
/// Request and response helpers shared by the stand-ins: bodies are
/// read and written with Newtonsoft.Json, as the generated clients do, so the DTOs' JsonProperty
/// names and enum converters apply on both sides.
/// </summary>
public static class StandInHttp
{
    public static IResult Json(object? value, int statusCode = StatusCodes.Status200OK) =>
        Results.Text(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8, statusCode);

    public static async Task<T> ReadAsync<T>(HttpRequest request) where T : new()
    {
        using var reader = new StreamReader(request.Body);
        var text = await reader.ReadToEndAsync();
        return string.IsNullOrWhiteSpace(text) ? new T() : JsonConvert.DeserializeObject<T>(text) ?? new T();
    }

    /// <summary>A 4xx answer with the ErrorModel body the clients read.</summary>
    public static IResult Error(int statusCode, string message) =>
        Json(new UI.API.Clients.TransactionsService.ErrorModel { LocalizedMessage = message, InternalMessage = message }, statusCode);

    public static IResult NotFound(string what) => Error(StatusCodes.Status404NotFound, what + " was not found.");

    /// <summary>The routes under {individualId}, open only to users who may work on that individual.</summary>
    public static RouteGroupBuilder IndividualGroup(IEndpointRouteBuilder parent, string prefix)
    {
        var individual = parent.MapGroup(prefix + "/individuals/{individualId:guid}");
        individual.AddEndpointFilter(async (context, next) =>
            Guid.TryParse(context.HttpContext.GetRouteValue("individualId")?.ToString(), out var id) && MayAccess(context.HttpContext, id)
                ? await next(context)
                : Error(StatusCodes.Status403Forbidden, "You have no access to this individual."));
        return individual;
    }

    /// <summary>
    /// The signed-in user may work on the individual in the URL: it is the individual the sign-in
    /// operates, a client the agent was given access to, or the user is support staff or an admin.
    /// </summary>
    public static bool MayAccess(HttpContext context, Guid individualId)
    {
        if (context.User.GetIndividualId() == individualId)
            return true;
        var store = context.RequestServices.GetRequiredService<AccountStore>();
        var role = context.User.GetSignedInUserId() is { } id ? store.Get(id)?.Role : null;
        return role is "support" or "admin"
               || (context.User.GetAgentId() is { } agentId && store.AgentHasAccess(agentId, individualId));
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

    /// <summary>The user the individual belongs to, whom realtime events are sent to.</summary>
    public static Guid? UserOf(HttpContext context, Guid individualId) =>
        context.User.GetIndividualId() == individualId
            ? context.User.GetUserId()
            : context.RequestServices.GetRequiredService<AccountStore>().FindByIndividualId(individualId)?.UserId;

    /// <summary>
    /// Reads an enum from a query value the way the clients write it: the EnumMember value, the
    /// name or the number.
    /// </summary>
    public static TEnum? ParseEnum<TEnum>(string? value) where TEnum : struct, Enum
    {
        if (string.IsNullOrEmpty(value))
            return null;
        foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            if (field.GetCustomAttribute<EnumMemberAttribute>()?.Value == value)
                return (TEnum)field.GetValue(null)!;
        }
        return Enum.TryParse<TEnum>(value, ignoreCase: true, out var parsed) ? parsed : null;
    }

    public static string? SignedInUserId(ClaimsPrincipal user) => user.GetSignedInUserId()?.ToString();
}

/// <summary>
/// Runs work a real service would finish later (and confirm by a realtime event) after the
/// answer has gone out, so the client knows the operation before its event arrives.
/// </summary>
public static class Later
{
    public static void Run(Func<Task> work, int delayMs = 300) =>
        _ = Task.Run(async () =>
        {
            await Task.Delay(delayMs);
            try
            {
                await work();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"Stand-in background work failed: {e}");
            }
        });
}
