/*
 * Each test class gets its own in-memory SQLite database, created from the context's model, and
 * the host's Autofac container with PluginModule registered over it. Tests seed data through
 * Mediator, using the ProveidorValid and PreuValid requests. They read results back through
 * short-lived contexts from Db(). Every context built from Opcions updates ContextsOberts, so a
 * test can check that a request disposed each context it opened. PreuValid always targets supplier
 * 101, so that supplier has to be added first, for example with AltaProveidorAsync().
 */
using Autofac;
using Autofac.Extensions.DependencyInjection;
using Bunit;
using MediatR;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.Extensions.DependencyInjection;
using MyApp.Common.Enums;
using MyApp.CompositionRoot.DependencyInjection;
using MyApp.Proveidors.StdFormPlugin;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyAppExt.Db.Contexts;

namespace MyApp.Proveidors.StdFormPlugin.Tests;

/// <summary>
/// The container the host builds (host framework module + PluginModule) over a seeded SQLite database in memory.
/// </summary>
public abstract class ErpTest : BunitContext
{
    /// <summary>
    /// The company every seeded supplier and request uses, and the one the host module receives as
    /// the session's company.
    /// </summary>
    protected const int CodiEmpresa = 1;
    /// <summary>
    /// The key tests use to look up the CARGOL article's prices by id.
    /// </summary>
    protected static readonly Guid IdCargol = new("a1000000-0000-0000-0000-000000000001");

    /// <summary>
    /// An in-memory SQLite database lives only while a connection to it stays open, so this one
    /// connection holds the data for the whole test. Foreign-key enforcement is turned off.
    /// </summary>
    private readonly SqliteConnection _connexio = new("DataSource=:memory:;Foreign Keys=False");

    protected ErpTest()
    {
        // The connection is opened before EnsureCreated, so the schema it creates survives the
        // creation context's disposal and stays visible to every later context on this connection.
        _connexio.Open();
        using (var ctx = Db()) ctx.Database.EnsureCreated();
        // In loose mode, bUnit answers JavaScript interop calls that no test set up with default
        // results instead of throwing.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddLogging();
        Services.UseServiceProviderFactory(new AutofacServiceProviderFactory(), builder =>
        {
            // The module receives its own options instance, but it uses the same connection and
            // the same context counter as Db().
            builder.RegisterModule(new HostFrameworkModule(Opcions, CodiEmpresa));
            builder.RegisterModule<PluginModule>();
        });
    }

    /// <summary>
    /// Each access builds new options over the shared connection. The logging filter lets through
    /// only context-initialized and context-disposed events, so the callback adds 1 for each
    /// context created and subtracts 1 for each context disposed.
    /// </summary>
    private DbContextOptions<ExtendedAppDbContext> Opcions => new DbContextOptionsBuilder<ExtendedAppDbContext>().UseSqlite(_connexio)
        .LogTo((id, _) => id == CoreEventId.ContextInitialized || id == CoreEventId.ContextDisposed,
               e => ContextsOberts += e.EventId == CoreEventId.ContextInitialized ? 1 : -1).Options;

    // The contexts in use that nobody has disposed yet.
    protected int ContextsOberts { get; private set; }

    /// <summary>
    /// A new context over the same database on each call. The caller owns it and should dispose it,
    /// or ContextsOberts stays raised.
    /// </summary>
    protected ExtendedAppDbContext Db() => new(Opcions);

    protected IMediator Mediator => Services.GetRequiredService<IMediator>();

    /// <summary>
    /// A complete supplier that passes validation; the Cif here differs from the value the form
    /// test uses to provoke a NIF error. It is a record, so callers vary it with `with`, for
    /// example setting CodiEmpresa = 2.
    /// </summary>
    protected static AltaProveidorReq ProveidorValid(int codiProveidor = 101) => new()
    {
        CodiEmpresa = CodiEmpresa, CodiProveidor = codiProveidor, NomFiscal = "Ferreteria Pi SL", RaoSocial = "Ferreteria Pi",
        CodiPais = "ES", Cif = "B12345674", CodiPaisBanc = "ES", Iban = "ES91", CodiBanc = "2100", Sucursal = "0418", DigCtrl = "45",
        NumCompta = "0200051332", BicSepa = "CAIXESBBXXX", CodiFormaPago = "TRF", CodiBancEmpresa = 1, CodiModalitatIva = 1,
        CodiMonedaFac = "EUR", CodiIdioma = "CAT", CodiSiiIdType = "1", CodiCreditor = 1, CodiCompte = "40000001",
        Ports = PortsEnum.Pagats, CodiProveidorClasse = ClasseTercerEnum.Intracomunitari, Actiu = true, DhAlta = DateTime.Today
    };

    /// <summary>
    /// Returns the new supplier's Id from the response. It reads Data without checking Succeeded,
    /// so a refused request fails here instead of at an assertion.
    /// </summary>
    protected async Task<Guid> AltaProveidorAsync(int codiProveidor = 101)
        => (await Mediator.Send(ProveidorValid(codiProveidor))).Data.Id;

    /// <summary>
    /// CodiProveidor is fixed at 101, so without that supplier the request fails. The dates run
    /// from today to one month later.
    /// </summary>
    protected static AltaProveidorPreuEspecialReq PreuValid(string codiArticle = "CARGOL", decimal preu = 1.25m) => new()
    {
        CodiEmpresa = CodiEmpresa, CodiProveidor = 101, CodiArticle = codiArticle, ArticleProveidor = "REF-" + codiArticle,
        Preu = preu, DataIni = DateTime.Today, DataFin = DateTime.Today.AddMonths(1)
    };

    /// <summary>
    /// The base class is disposed first, which tears down the container and its contexts. Closing
    /// the connection afterwards discards the in-memory database.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
        if (disposing) _connexio.Dispose();
    }
}
