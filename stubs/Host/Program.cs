// Stand-in for the ERP's Blazor Server host: the host's part only. It builds the container from the host
// framework's module and the plug-in's PluginModule, signs every request in as a local user, creates and seeds
// the SQLite database, and serves the plug-in's pages beside its own menu, suppliers list and article page.
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using MyApp.CompositionRoot.DependencyInjection;
using MyApp.Host;
using MyApp.Host.Components;
using MyApp.Proveidors.StdFormPlugin;
using MyAppExt.Db.Contexts;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();

var dbOptions = new DbContextOptionsBuilder<ExtendedAppDbContext>()
    .UseSqlite(builder.Configuration.GetConnectionString("Erp"))
    .Options;

builder.Host.UseServiceProviderFactory(new AutofacServiceProviderFactory());
builder.Host.ConfigureContainer<ContainerBuilder>(container =>
{
    container.RegisterModule(new HostFrameworkModule(dbOptions, builder.Configuration.GetValue<int>("Sessio:CodiEmpresa")));
    container.RegisterModule<PluginModule>();
});

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddAuthentication(LocalUserAuthHandler.Scheme)
    .AddScheme<AuthenticationSchemeOptions, LocalUserAuthHandler>(LocalUserAuthHandler.Scheme, null);
builder.Services.AddAuthorization();
builder.Services.AddCascadingAuthenticationState();

var app = builder.Build();

using (var ctx = new ExtendedAppDbContext(dbOptions))
{
    ctx.Database.EnsureCreated();
}

app.UseAuthentication();
app.UseAuthorization();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(typeof(PluginModule).Assembly);

app.Run();
