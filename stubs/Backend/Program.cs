// Stand-in host: serves the built client and stands in for the sign-in server, the API services
// and the realtime hub that the client talks to (see README).
using DorvoVan.Stubs.Backend.Api;
using DorvoVan.Stubs.Backend.Bff;
using DorvoVan.Stubs.Backend.Realtime;

var builder = WebApplication.CreateBuilder(args);
// The client's files are served from the referenced project's build output in every environment,
// not only in Development.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddBffStandIn();
builder.Services.AddRealtimeStandIn();

var app = builder.Build();

// The client, from the referenced client project once it is there, and the third-party script
// stand-ins from this project's wwwroot.
app.UseBlazorFrameworkFiles();
app.UseStaticFiles();
app.UseRouting();
app.UseAuthentication();
app.UseAuthorization();
app.UseBffAntiForgery();

// Also answers the client's un-fingerprinted framework file names (e.g. _framework/blazor.webassembly.js).
app.MapStaticAssets();
app.MapBffStandIn();
app.MapApiStandIns();
app.MapHub<EventsHub>("/events");
// An API path no stand-in maps is unknown, not the client's page.
app.MapFallback("/api/{**path}", () => Results.NotFound());
app.MapFallbackToFile("index.html");

app.Run();

public partial class Program;
