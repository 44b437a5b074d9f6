namespace DorvoVan.Stubs.Backend.Api;

/// <summary>
/// One API service stand-in. Each implementation in this assembly is found at start-up and maps
/// its endpoints on the /api group (signed-in users only); add a class here, Program need not change.
/// </summary>
public interface IApiStandIn
{
    void Map(RouteGroupBuilder api);
}

public static class ApiStandIns
{
    public static IEndpointRouteBuilder MapApiStandIns(this IEndpointRouteBuilder endpoints)
    {
        var api = endpoints.MapGroup("/api").RequireAuthorization();
        var standIns = typeof(IApiStandIn).Assembly.GetTypes()
            .Where(type => type is { IsClass: true, IsAbstract: false } && typeof(IApiStandIn).IsAssignableFrom(type));

        foreach (var type in standIns)
            ((IApiStandIn)Activator.CreateInstance(type)!).Map(api);

        return endpoints;
    }
}
