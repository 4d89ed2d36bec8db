// Stand-in for the ERP host library MyAppExt.Db: the EF Core context (SQLite here), its keys, navigations and reference rows.
using Microsoft.EntityFrameworkCore;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;

namespace MyAppExt.Db.Contexts;

public class ExtendedAppDbContext : DbContext
{
    public ExtendedAppDbContext(DbContextOptions<ExtendedAppDbContext> options) : base(options) { }

    public DbSet<Proveidor> Proveidors => Set<Proveidor>();
    public DbSet<ProveidorPreuEspecial> ProveidorsPreusEspecials => Set<ProveidorPreuEspecial>();
    public DbSet<Article> Articles => Set<Article>();
    public DbSet<Parametre> Parametres => Set<Parametre>();

    protected override void OnModelCreating(ModelBuilder model)
    {
        model.Entity<Proveidor>(e =>
        {
            e.HasKey(p => new { p.CodiEmpresa, p.CodiProveidor });
            e.HasOne(p => p.Pais).WithMany().HasForeignKey(p => p.CodiPais);
            e.HasOne(p => p.PaisBanc).WithMany().HasForeignKey(p => p.CodiPaisBanc);
            e.HasOne(p => p.Moneda).WithMany().HasForeignKey(p => p.CodiMonedaFac);
            e.HasOne(p => p.CompteComptable).WithMany().HasForeignKey(p => new { p.CodiEmpresa, p.CodiCompte });
            e.HasOne(p => p.Creditor).WithMany().HasForeignKey(p => new { p.CodiEmpresa, p.CodiCreditor });
            e.HasOne(p => p.FormaPago).WithMany().HasForeignKey(p => p.CodiFormaPago);
            e.HasOne(p => p.ModalitatIva).WithMany().HasForeignKey(p => p.CodiModalitatIva);
            e.HasOne(p => p.Banc).WithMany().HasForeignKey(p => p.CodiBanc);
            e.HasOne(p => p.SiiIdType).WithMany().HasForeignKey(p => p.CodiSiiIdType);
            e.HasOne(p => p.Idioma).WithMany().HasForeignKey(p => p.CodiIdioma);
            e.HasMany(p => p.PreusEspecials).WithOne(p => p.Proveidor)
                .HasForeignKey(p => new { p.CodiEmpresa, p.CodiProveidor }).OnDelete(DeleteBehavior.Cascade);
            // The domain methods work on the supplier's prices, and the form shows its language.
            e.Navigation(p => p.PreusEspecials).AutoInclude();
            e.Navigation(p => p.Idioma).AutoInclude();
        });

        model.Entity<ProveidorPreuEspecial>(e =>
        {
            e.HasKey(p => new { p.CodiEmpresa, p.CodiProveidor, p.CodiArticle, p.NumReg });
            e.HasOne(p => p.Article).WithMany().HasForeignKey(p => new { p.CodiEmpresa, p.CodiArticle });
            e.Navigation(p => p.Article).AutoInclude();
        });

        model.Entity<Article>().HasKey(a => new { a.CodiEmpresa, a.CodiArticle });
        model.Entity<Pais>().HasKey(p => p.CodiPais);
        model.Entity<Moneda>().HasKey(m => m.CodiMoneda);
        model.Entity<Compte>().HasKey(c => new { c.CodiEmpresa, c.CodiCompte });
        model.Entity<Creditor>().HasKey(c => new { c.CodiEmpresa, c.CodiCreditor });
        model.Entity<FormaPago>().HasKey(f => f.CodiFormaPago);
        model.Entity<ModalitatIva>().HasKey(m => m.CodiModalitatIva);
        model.Entity<Banc>().HasKey(b => b.CodiBanc);
        model.Entity<BancEmpresa>().HasKey(b => new { b.CodiEmpresa, b.CodiBancEmpresa });
        model.Entity<SiiIdType>().HasKey(s => s.CodiSiiIdType);
        model.Entity<Idioma>().HasKey(i => i.CodiIdioma);
        model.Entity<Parametre>().HasKey(p => new { p.CodiEmpresa, p.CodiParametre });

        Seed(model);
    }

    // A few reference rows of each kind, for companies 1 and 2, so that the form's combos have data.
    private static void Seed(ModelBuilder model)
    {
        model.Entity<Pais>().HasData(
            new Pais { CodiPais = "ES", NomPais = "Espanya" },
            new Pais { CodiPais = "FR", NomPais = "França" },
            new Pais { CodiPais = "PT", NomPais = "Portugal" },
            new Pais { CodiPais = "DE", NomPais = "Alemanya" });
        model.Entity<Moneda>().HasData(
            new Moneda { CodiMoneda = "EUR", NomMoneda = "Euro", DecimalPreu = 2 },
            new Moneda { CodiMoneda = "USD", NomMoneda = "Dòlar", DecimalPreu = 4 });
        model.Entity<Idioma>().HasData(
            new Idioma { CodiIdioma = "CAT", NomIdioma = "Català" },
            new Idioma { CodiIdioma = "CAS", NomIdioma = "Castellà" },
            new Idioma { CodiIdioma = "ENG", NomIdioma = "Anglès" });
        model.Entity<FormaPago>().HasData(
            new FormaPago { CodiFormaPago = "TRF", NomFormaPago = "Transferència", TipusEfecteCobrament = TipusEfecteCobramentEnum.TRANSF },
            new FormaPago { CodiFormaPago = "DOMI", NomFormaPago = "Rebut domiciliat", TipusEfecteCobrament = TipusEfecteCobramentEnum.DOMI },
            new FormaPago { CodiFormaPago = "COMP", NomFormaPago = "Comptat", TipusEfecteCobrament = TipusEfecteCobramentEnum.REBUT });
        model.Entity<ModalitatIva>().HasData(
            new ModalitatIva { CodiModalitatIva = 1, Descripcio = "Règim general" },
            new ModalitatIva { CodiModalitatIva = 2, Descripcio = "Intracomunitari" },
            new ModalitatIva { CodiModalitatIva = 3, Descripcio = "Exempt" });
        model.Entity<Banc>().HasData(
            new Banc { CodiBanc = "2100", NomBanc = "CaixaBank", BicSepa = "CAIXESBBXXX" },
            new Banc { CodiBanc = "0049", NomBanc = "Banco Santander", BicSepa = "BSCHESMMXXX" },
            new Banc { CodiBanc = "0081", NomBanc = "Banc Sabadell", BicSepa = "BSABESBBXXX" },
            new Banc { CodiBanc = "0182", NomBanc = "BBVA", BicSepa = "BBVAESMMXXX" });
        model.Entity<SiiIdType>().HasData(
            new SiiIdType { CodiSiiIdType = "1", NomSiiIdType = "NIF" },
            new SiiIdType { CodiSiiIdType = "2", NomSiiIdType = "NIF-IVA" },
            new SiiIdType { CodiSiiIdType = "3", NomSiiIdType = "Passaport" });
        model.Entity<Parametre>().HasData(
            new Parametre { CodiEmpresa = 1, CodiParametre = 400, Valor = "S" },
            new Parametre { CodiEmpresa = 2, CodiParametre = 400, Valor = "N" });
        model.Entity<Compte>().HasData(
            new Compte { CodiEmpresa = 1, CodiCompte = "40000001", NomCompte = "Proveïdors nacionals" },
            new Compte { CodiEmpresa = 1, CodiCompte = "40000002", NomCompte = "Proveïdors estrangers" },
            new Compte { CodiEmpresa = 1, CodiCompte = "41000001", NomCompte = "Creditors diversos" },
            new Compte { CodiEmpresa = 2, CodiCompte = "40000001", NomCompte = "Proveïdors" });
        model.Entity<Creditor>().HasData(
            new Creditor { CodiEmpresa = 1, CodiCreditor = 1, NomFiscal = "Agència Barcelona" },
            new Creditor { CodiEmpresa = 1, CodiCreditor = 2, NomFiscal = "Agència Girona" },
            new Creditor { CodiEmpresa = 2, CodiCreditor = 1, NomFiscal = "Agència Lleida" });
        model.Entity<BancEmpresa>().HasData(
            new BancEmpresa { CodiEmpresa = 1, CodiBancEmpresa = 1, NomBanc = "CaixaBank c/c principal" },
            new BancEmpresa { CodiEmpresa = 1, CodiBancEmpresa = 2, NomBanc = "BBVA c/c" },
            new BancEmpresa { CodiEmpresa = 2, CodiBancEmpresa = 1, NomBanc = "Santander c/c" });
        model.Entity<Article>().HasData(
            new Article { Id = new Guid("a1000000-0000-0000-0000-000000000001"), CodiEmpresa = 1, CodiArticle = "CARGOL", NomArticle = "Cargol 4 mm" },
            new Article { Id = new Guid("a1000000-0000-0000-0000-000000000002"), CodiEmpresa = 1, CodiArticle = "FEMELLA", NomArticle = "Femella 4 mm" },
            new Article { Id = new Guid("a1000000-0000-0000-0000-000000000003"), CodiEmpresa = 1, CodiArticle = "TACO", NomArticle = "Taco de niló" },
            new Article { Id = new Guid("a2000000-0000-0000-0000-000000000001"), CodiEmpresa = 2, CodiArticle = "CARGOL", NomArticle = "Cargol (empresa 2)" });
    }
}
