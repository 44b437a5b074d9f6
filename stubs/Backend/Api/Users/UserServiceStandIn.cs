using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using DorvoVan.Common.Enums;
using DorvoVan.Messaging.UserAccountsManager;
using DorvoVan.Stubs.Backend.Bff;
using DorvoVan.Stubs.Backend.Realtime;
using DorvoVan.UI.API.Clients.UserService;
using static DorvoVan.Stubs.Backend.Api.Transactions.StandInHttp;

namespace DorvoVan.Stubs.Backend.Api.Users;

/// <summary>
/// Stands in for the user accounts service (user-accounts-manager/): users, individuals and agents
/// of the sign-in stand-in's <see cref="AccountStore"/>, their profile, onboarding state and
/// sign-in methods, invitations between agents and individuals, and the support lookups. Data is
/// kept in memory; what a call writes is what later reads return.
/// </summary>
public class UserServiceStandIn : IApiStandIn
{
    /// <summary>External sign-in providers a user may connect (the client's IdentityProviders.Google).</summary>
    private static readonly string[] ExternalProviders = ["Google"];

    private static readonly ConcurrentDictionary<SupportedFiat, string> CultureByCurrency = new();

    private readonly ConcurrentDictionary<Guid, UserProfile> _profiles = new();
    private readonly List<StoredInvitation> _invitations = [];
    private readonly object _lock = new();

    private sealed class UserProfile
    {
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public SupportedFiat HomeCurrency { get; set; } = SupportedFiat.USD;
        public string TimeZoneId { get; set; } = "UTC";
        public bool RequiresOnboarding { get; set; }
        public PlatformPurpose? PlatformPurpose { get; set; }
        public bool VoyagerConsent { get; set; }
        public bool PasswordEnabled { get; set; } = true;
        public DateTimeOffset Created { get; } = DateTimeOffset.UtcNow;
    }

    private sealed record StoredInvitation(Invitation Dto, string Token);

    public void Map(RouteGroupBuilder api)
    {
        var service = api.MapGroup("/user-accounts-manager");

        service.MapGet("/agents/{agentId:guid}", GetAgent);
        service.MapPatch("/agents/{agentId:guid}", EditAgent);
        service.MapGet("/agents", GetAgentByEmail);

        service.MapGet("/individuals/{individualId:guid}", GetIndividual);
        service.MapPatch("/individuals/{individualId:guid}", EditIndividual);
        service.MapGet("/individuals", GetIndividualByEmail);
        service.MapGet("/individuals/{individualId:guid}/experiments", GetExperiments);

        service.MapGet("/users", GetUserByEmail);
        service.MapDelete("/users/{userId}", CloseAccount);
        service.MapPost("/users/{userId}/enable", (HttpContext context, string userId) => SetLockout(context, userId, null));
        service.MapPost("/users/{userId}/disable", (HttpContext context, string userId) => SetLockout(context, userId, DateTimeOffset.MaxValue));
        service.MapPatch("/users/{userId}/email", RequestChangeEmail);
        service.MapPost("/users/{userId}/sendVerificationEmail", SendVerificationEmail);
        service.MapGet("/users/{userId}/state", GetUserState);
        service.MapPatch("/users/{userId}/state", UpdateUserState);
        service.MapPost("/users/{userId}/onboarding/platform-purpose", SetPlatformPurpose);
        service.MapGet("/users/{userId}/voyagerConsent", GetVoyagerConsent);
        service.MapGet("/users/{userId}/intercom/user-hash", GetIntercomHash);
        service.MapPatch("/users/{userId}/voyagerConsent", UpdateVoyagerConsent);

        service.MapGet("/users/{userId}/authentication-methods", GetAuthenticationMethods);
        service.MapDelete("/users/{userId}/authentication-methods", RemoveExternalAuthenticationMethod);
        service.MapPatch("/users/{userId}/authentication-methods/require-sso", RequireSso);
        service.MapGet("/users/{userId}/authentication-methods/external-providers", GetExternalAuthenticationProviders);

        service.MapGet("/users/{userId}/invitations", GetInvitations);
        service.MapPost("/users/{userId}/invitations", CreateInvitation);
        service.MapGet("/users/{userId}/invitations/{invitationId:guid}", GetInvitation);
        service.MapPatch("/users/{userId}/invitations/{invitationId:guid}", UpdateInvitation);
    }

    #region Agents and individuals

    private IResult GetAgent(HttpContext context, Guid agentId)
    {
        if (context.User.GetAgentId() != agentId && !IsStaff(context))
            return Forbidden();
        return Accounts(context).FindByAgentId(agentId) is { } account ? Json(ToAgent(account)) : NotFound("The agent");
    }

    private async Task<IResult> EditAgent(HttpContext context, Guid agentId)
    {
        if (context.User.GetAgentId() != agentId && !IsStaff(context))
            return Forbidden();
        if (Accounts(context).FindByAgentId(agentId) is not { } account)
            return NotFound("The agent");

        var command = await ReadAsync<EditAgentCommand>(context.Request);
        var profile = Profile(account);
        profile.FirstName = command.FirstName ?? profile.FirstName;
        profile.LastName = command.LastName ?? profile.LastName;
        return Json(ToAgent(account));
    }

    private IResult GetAgentByEmail(HttpContext context, string? email)
    {
        if (!IsStaff(context))
            return Forbidden();
        return FindByEmail(context, email) is { AgentId: not null } account ? Json(ToAgent(account)) : NotFound("An agent with this email");
    }

    private IResult GetIndividual(HttpContext context, Guid individualId)
    {
        if (!MayAccess(context, individualId))
            return Forbidden();
        return Accounts(context).FindByIndividualId(individualId) is { } account ? Json(ToIndividual(account)) : NotFound("The individual");
    }

    private async Task<IResult> EditIndividual(HttpContext context, Guid individualId)
    {
        if (!MayAccess(context, individualId))
            return Forbidden();
        if (Accounts(context).FindByIndividualId(individualId) is not { } account)
            return NotFound("The individual");

        var command = await ReadAsync<EditIndividualCommand>(context.Request);
        if (command.TimeZoneId != null && !IsTimeZone(command.TimeZoneId))
            return BadRequest($"'{command.TimeZoneId}' is not a time zone.");

        var profile = Profile(account);
        profile.FirstName = command.FirstName ?? profile.FirstName;
        profile.LastName = command.LastName ?? profile.LastName;
        profile.HomeCurrency = command.HomeCurrency ?? profile.HomeCurrency;
        profile.TimeZoneId = command.TimeZoneId ?? profile.TimeZoneId;
        return Json(ToIndividual(account));
    }

    private IResult GetIndividualByEmail(HttpContext context, string? email)
    {
        if (!IsStaff(context))
            return Forbidden();
        return FindByEmail(context, email) is { IndividualId: not null } account ? Json(ToIndividual(account)) : NotFound("An individual with this email");
    }

    /// <summary>No experiment is running in the stand-in, so no individual takes part in one.</summary>
    private IResult GetExperiments(HttpContext context, Guid individualId)
    {
        if (!MayAccess(context, individualId))
            return Forbidden();
        return Accounts(context).FindByIndividualId(individualId) != null ? Json(Array.Empty<ExperimentEntry>()) : NotFound("The individual");
    }

    #endregion

    #region Users

    private IResult GetUserByEmail(HttpContext context, string? email)
    {
        if (!IsStaff(context))
            return Forbidden();
        if (FindByEmail(context, email) is not { } account)
            return NotFound("A user with this email");

        var profile = Profile(account);
        return Json(new ApplicationUserDto
        {
            Id = account.UserId.ToString(),
            UserTypeId = (account.IndividualId ?? account.AgentId ?? account.UserId).ToString(),
            UserType = account.Role,
            Email = account.Email,
            FirstName = profile.FirstName,
            LastName = profile.LastName,
            Created = profile.Created,
            LockoutEnabled = true,
            LockoutEnd = account.LockoutEnd,
            EmailConfirmed = account.EmailVerified,
            UserAuthenticationMethods = AuthenticationMethods(account),
        });
    }

    /// <summary>
    /// Closes the account: the user is removed with its profile, invitations and agent access, so the session
    /// ends and the email can sign up again.
    /// </summary>
    private IResult CloseAccount(HttpContext context, string userId)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        var store = Accounts(context);
        foreach (var agent in store.All.Where(a => a.AgentId != null))
        {
            if (account.IndividualId is { } individualId)
                store.RevokeAgentAccess(agent.AgentId!.Value, individualId);
            if (account.AgentId is { } agentId && agent.AgentId == agentId)
                foreach (var clientId in store.GetAgentClients(agentId))
                    store.RevokeAgentAccess(agentId, clientId);
        }
        lock (_lock)
            _invitations.RemoveAll(i => IsParty(i.Dto, account));
        store.Remove(account.UserId);
        _profiles.TryRemove(account.UserId, out _);
        return Results.NoContent();
    }

    private IResult SetLockout(HttpContext context, string userId, DateTimeOffset? lockoutEnd)
    {
        if (!IsStaff(context))
            return Forbidden();
        if (UserOf(context, userId) is not { } account)
            return NotFound("The user");

        account.LockoutEnd = lockoutEnd;
        return Results.Ok();
    }

    /// <summary>
    /// The new address takes effect at once, as if the user had followed the confirmation link
    /// sent to it (which also verifies it).
    /// </summary>
    private async Task<IResult> RequestChangeEmail(HttpContext context, string userId)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        var command = await ReadAsync<RequestChangeEmailCommand>(context.Request);
        var email = command.Email?.Trim() ?? "";
        if (!email.Contains('@'))
            return BadRequest("Enter a valid email address.");
        if (Accounts(context).FindByEmail(email) is { } other && other.UserId != account.UserId)
            return BadRequest("This email address is already in use.");

        account.Email = email;
        account.EmailVerified = true;
        return Results.Ok();
    }

    /// <summary>
    /// Stands in for the verification mail and the user following its link: the email is marked
    /// verified and, a moment after the answer, the EmailVerified event goes to the user.
    /// </summary>
    private IResult SendVerificationEmail(HttpContext context, string userId)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        Accounts(context).SetEmailVerified(account.UserId, true);
        var events = context.RequestServices.GetRequiredService<RealtimeEvents>();
        _ = Task.Run(async () =>
        {
            await Task.Delay(300);
            await events.SendAsync(account.UserId, new EmailVerified());
        });
        return Results.Ok();
    }

    private IResult GetUserState(HttpContext context, string userId) =>
        UserOf(context, userId) is { } account
            ? Json(new UserState { RequiresOnboarding = Profile(account).RequiresOnboarding })
            : Unknown(context, userId);

    private async Task<IResult> UpdateUserState(HttpContext context, string userId)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        var command = await ReadAsync<UpdateUserStateCommand>(context.Request);
        var profile = Profile(account);
        profile.RequiresOnboarding = command.RequiresOnboarding ?? profile.RequiresOnboarding;
        return Json(new UserState { RequiresOnboarding = profile.RequiresOnboarding });
    }

    private async Task<IResult> SetPlatformPurpose(HttpContext context, string userId)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        Profile(account).PlatformPurpose = (await ReadAsync<SetPlatformPurposeCommand>(context.Request)).PlatformPurpose;
        return Results.Ok();
    }

    private IResult GetVoyagerConsent(HttpContext context, string userId) =>
        UserOf(context, userId) is { } account
            ? Json(new VoyagerConsent { Consent = Profile(account).VoyagerConsent })
            : Unknown(context, userId);

    private async Task<IResult> UpdateVoyagerConsent(HttpContext context, string userId)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        Profile(account).VoyagerConsent = (await ReadAsync<UpdateVoyagerConsentCommand>(context.Request)).Consent;
        return Results.Ok();
    }

    /// <summary>
    /// The user's Intercom identity-verification hash: HMAC-SHA256 of the user id with the secret
    /// of configuration key Intercom:IdentitySecret, in hex, as plain text.
    /// </summary>
    private IResult GetIntercomHash(HttpContext context, IConfiguration configuration, string userId)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        var secret = System.Text.Encoding.UTF8.GetBytes(configuration["Intercom:IdentitySecret"] ?? "");
        return Results.Text(Convert.ToHexStringLower(HMACSHA256.HashData(secret, System.Text.Encoding.UTF8.GetBytes(account.UserId.ToString()))));
    }

    #endregion

    #region Sign-in methods

    private IResult GetAuthenticationMethods(HttpContext context, string userId) =>
        UserOf(context, userId) is { } account ? Json(AuthenticationMethods(account)) : Unknown(context, userId);

    private IResult RemoveExternalAuthenticationMethod(HttpContext context, string userId, string? provider, string? key)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);
        if (provider == null || key != ProviderKey(account) || !account.ExternalProviders.TryRemove(provider, out _))
            return NotFound("The sign-in method");

        var events = context.RequestServices.GetRequiredService<RealtimeEvents>();
        _ = events.SendAsync(account.UserId, new AuthenticationMethodsUpdated { Type = AuthenticationMethodUpdateType.Unlinked, Provider = provider });
        return Results.NoContent();
    }

    /// <summary>
    /// Requiring single sign-on turns the password sign-in off; turning it back on sets the
    /// password the command carries.
    /// </summary>
    private async Task<IResult> RequireSso(HttpContext context, string userId, bool enable)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        var command = await ReadAsync<RequireSsoCommand>(context.Request);
        // The user has a password (HasPassword below), so the client asks for no confirmation.
        if (!enable && (string.IsNullOrEmpty(command.Password) || (!string.IsNullOrEmpty(command.ConfirmPassword) && command.Password != command.ConfirmPassword)))
            return BadRequest("The password and its confirmation must match.");

        Profile(account).PasswordEnabled = !enable;
        return Results.Ok();
    }

    private IResult GetExternalAuthenticationProviders(HttpContext context, string userId) =>
        UserOf(context, userId) != null
            ? Json(ExternalProviders.Select(p => new AuthenticationProvider { Key = p, DisplayName = p, Enabled = true }).ToList())
            : Unknown(context, userId);

    private UserAuthenticationMethods AuthenticationMethods(Account account) => new()
    {
        PasswordLoginStatus = new PasswordLoginStatus { HasPassword = true, Enabled = Profile(account).PasswordEnabled },
        ExternalAuthenticationMethods = account.ExternalProviders.Keys
            .Select(provider => new AuthenticationMethod { Provider = provider, Key = ProviderKey(account), Email = account.Email })
            .ToList(),
    };

    /// <summary>The user's id at a connected provider: the stand-in sign-in has one id per user.</summary>
    private static string ProviderKey(Account account) => account.UserId.ToString("N");

    #endregion

    #region Invitations

    /// <summary>The invitations the user sent or received (by user id or by email); status filters by name.</summary>
    private IResult GetInvitations(HttpContext context, string userId, string? status)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        lock (_lock)
            return Json(_invitations
                .Where(i => IsParty(i.Dto, account))
                .Where(i => status == null || string.Equals(StatusName(i.Dto.Status), status, StringComparison.OrdinalIgnoreCase))
                .Select(i => i.Dto)
                .ToList());
    }

    /// <summary>
    /// An individual invites an agent to its account, or an agent invites a client. The token of
    /// the acceptance link (the email of a real service) is written to the log.
    /// </summary>
    private async Task<IResult> CreateInvitation(HttpContext context, string userId)
    {
        if (UserOf(context, userId) is not { } sender)
            return Unknown(context, userId);

        var command = await ReadAsync<CreateInvitationCommand>(context.Request);
        var toEmail = command.ToEmail?.Trim() ?? "";
        if (!toEmail.Contains('@'))
            return BadRequest("Enter the email address of the person to invite.");
        if (string.Equals(toEmail, sender.Email, StringComparison.OrdinalIgnoreCase))
            return BadRequest("You cannot invite yourself.");

        var recipient = Accounts(context).FindByEmail(toEmail);
        var invitation = new StoredInvitation(new Invitation
        {
            Id = Guid.NewGuid(),
            FromUserId = sender.UserId.ToString(),
            FromEmail = sender.Email,
            FromName = command.FromName,
            ToUserId = recipient?.UserId.ToString(),
            ToEmail = toEmail,
            ToName = command.ToName,
            AccessToId = sender.IndividualId ?? recipient?.IndividualId ?? Guid.Empty,
            Created = DateTimeOffset.UtcNow,
        }, Convert.ToHexString(RandomNumberGenerator.GetBytes(24)));
        lock (_lock)
            _invitations.Add(invitation);

        context.RequestServices.GetRequiredService<ILogger<UserServiceStandIn>>().LogInformation(
            "Invitation for {Email}: /invitations/accept?invitationId={InvitationId}&token={Token}",
            toEmail, invitation.Dto.Id, invitation.Token);
        await NotifyAsync(context, invitation.Dto, DataChangeType.Created);
        return Json(invitation.Dto, StatusCodes.Status201Created);
    }

    /// <summary>A party to the invitation may read it, and so may anyone holding its token.</summary>
    private IResult GetInvitation(HttpContext context, string userId, Guid invitationId, string? token)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        lock (_lock)
            return _invitations.FirstOrDefault(i => i.Dto.Id == invitationId) is { } invitation
                   && (IsParty(invitation.Dto, account) || token == invitation.Token)
                ? Json(invitation.Dto)
                : NotFound("The invitation");
    }

    /// <summary>
    /// Accepting gives the agent access to the individual's account; declining a pending
    /// invitation refuses it and declining an accepted one revokes that access.
    /// </summary>
    private async Task<IResult> UpdateInvitation(HttpContext context, string userId, Guid invitationId)
    {
        if (UserOf(context, userId) is not { } account)
            return Unknown(context, userId);

        var command = await ReadAsync<UpdateInvitationCommand>(context.Request);
        var store = Accounts(context);
        Invitation dto;
        lock (_lock)
        {
            if (_invitations.FirstOrDefault(i => i.Dto.Id == invitationId) is not { } invitation
                || !(IsParty(invitation.Dto, account) || command.Token == invitation.Token))
                return NotFound("The invitation");
            dto = invitation.Dto;

            switch (command.Status)
            {
                case InvitationStatus.Accepted:
                    if (dto.Status != default)
                        return BadRequest("The invitation was already answered.");
                    if (dto.FromUserId == account.UserId.ToString())
                        return BadRequest("You cannot accept your own invitation.");
                    if (Guid.TryParse(dto.FromUserId, out var fromId) && store.Get(fromId) is { } from
                        && (from.AgentId ?? account.AgentId) is { } agentId
                        && (from.IndividualId ?? account.IndividualId) is { } individualId)
                    {
                        store.GrantAgentAccess(agentId, individualId);
                        dto.ToUserId = account.UserId.ToString();
                        dto.AccessToId = individualId;
                        dto.Status = InvitationStatus.Accepted;
                        break;
                    }
                    return BadRequest("An invitation gives an agent access to an individual's account.");

                case InvitationStatus.Declined:
                    if (dto.Status == InvitationStatus.Accepted && AgentOf(store, dto) is { } agent)
                        store.RevokeAgentAccess(agent, dto.AccessToId);
                    dto.ToUserId ??= dto.FromUserId == account.UserId.ToString() ? null : account.UserId.ToString();
                    dto.Status = InvitationStatus.Declined;
                    break;

                default:
                    return BadRequest("An invitation can only be accepted or declined.");
            }
        }

        await NotifyAsync(context, dto, DataChangeType.Updated);
        return Json(dto);
    }

    private static Guid? AgentOf(AccountStore store, Invitation invitation) =>
        new[] { invitation.FromUserId, invitation.ToUserId }
            .Select(id => Guid.TryParse(id, out var userId) ? store.Get(userId)?.AgentId : null)
            .FirstOrDefault(id => id != null);

    private static bool IsParty(Invitation invitation, Account account) =>
        invitation.FromUserId == account.UserId.ToString()
        || invitation.ToUserId == account.UserId.ToString()
        || (invitation.ToUserId == null && string.Equals(invitation.ToEmail, account.Email, StringComparison.OrdinalIgnoreCase));

    /// <summary>A pending invitation has no status member yet (0): it is named Pending.</summary>
    private static string StatusName(InvitationStatus status) => status == default ? "Pending" : status.ToString();

    /// <summary>Tells both sides (those with an account) that the invitation changed.</summary>
    private static async Task NotifyAsync(HttpContext context, Invitation invitation, DataChangeType change)
    {
        var events = context.RequestServices.GetRequiredService<RealtimeEvents>();
        var data = new InvitationChangedData
        {
            FromUserId = Guid.TryParse(invitation.FromUserId, out var from) ? from : Guid.Empty,
            ToUserId = Guid.TryParse(invitation.ToUserId, out var to) ? to : Guid.Empty,
            FromName = invitation.FromName,
            ToName = invitation.ToName,
        };
        foreach (var userId in new[] { data.FromUserId, data.ToUserId }.Where(id => id != Guid.Empty))
            await events.SendAsync(userId, new InvitationChanged { UserId = userId, ChangeType = change, Data = data });
    }

    #endregion

    #region Helpers

    private UserProfile Profile(Account account) =>
        _profiles.GetOrAdd(account.UserId, _ => new UserProfile { RequiresOnboarding = account.Role == "individual" });

    private Agent ToAgent(Account account)
    {
        var profile = Profile(account);
        return new Agent
        {
            Id = account.AgentId!.Value,
            AgentUserId = account.UserId.ToString(),
            Email = account.Email,
            FirstName = profile.FirstName,
            LastName = profile.LastName,
        };
    }

    private Individual ToIndividual(Account account)
    {
        var profile = Profile(account);
        return new Individual
        {
            Id = account.IndividualId!.Value,
            IndividualUserId = account.UserId.ToString(),
            Email = account.Email,
            FirstName = profile.FirstName,
            LastName = profile.LastName,
            HomeCurrency = profile.HomeCurrency,
            HomeCurrencyISO = CultureFor(profile.HomeCurrency),
            TimeZoneId = profile.TimeZoneId,
        };
    }

    /// <summary>
    /// The culture name the client formats the home currency with: a culture of the country
    /// whose code starts the currency code (en-US for USD), else an English one using it.
    /// </summary>
    private static string CultureFor(SupportedFiat currency) =>
        CultureByCurrency.GetOrAdd(currency, code => CultureInfo.GetCultures(CultureTypes.SpecificCultures)
            .Select(culture => (culture.Name, Language: culture.TwoLetterISOLanguageName, Region: RegionOf(culture.Name)))
            .Where(c => c.Region?.ISOCurrencySymbol == code.ToString())
            .OrderByDescending(c => code.ToString().StartsWith(c.Region!.TwoLetterISORegionName, StringComparison.Ordinal))
            .ThenByDescending(c => c.Language == "en")
            .Select(c => c.Name)
            .FirstOrDefault() ?? "");

    private static RegionInfo? RegionOf(string cultureName)
    {
        try
        {
            return new RegionInfo(cultureName);
        }
        catch (ArgumentException)
        {
            return null;
        }
    }

    private static bool IsTimeZone(string id)
    {
        try
        {
            TimeZoneInfo.FindSystemTimeZoneById(id);
            return true;
        }
        catch (Exception e) when (e is TimeZoneNotFoundException or InvalidTimeZoneException)
        {
            return false;
        }
    }

    private static Account? FindByEmail(HttpContext context, string? email) =>
        string.IsNullOrWhiteSpace(email) ? null : Accounts(context).FindByEmail(email.Trim());

    /// <summary>The user in the URL, when the caller may work on it.</summary>
    private static Account? UserOf(HttpContext context, string userId) =>
        MayAccessUser(context, userId) && Guid.TryParse(userId, out var id) ? Accounts(context).Get(id) : null;

    /// <summary>The answer when <see cref="UserOf"/> found nothing: not the caller's user, or no such user.</summary>
    private static IResult Unknown(HttpContext context, string userId) =>
        MayAccessUser(context, userId) ? NotFound("The user") : Forbidden();

    private static IResult Error(int statusCode, string message) =>
        Json(new ErrorModel { LocalizedMessage = message }, statusCode);

    private static IResult BadRequest(string message) => Error(StatusCodes.Status400BadRequest, message);

    private static IResult NotFound(string what) => Error(StatusCodes.Status404NotFound, what + " was not found.");

    private static IResult Forbidden() => Error(StatusCodes.Status403Forbidden, "You have no access to this account.");

    #endregion
}
