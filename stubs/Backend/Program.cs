// Stand-in host: serves the built client and stands in for the sign-in server, the API services
// and the realtime hub that the client talks to (see README).
var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
app.UseStaticFiles();
app.Run();

public partial class Program;
