// Stand-in for the ERP host library MyApp.Domain (MyApp.Domain.Entities): the entities the plug-in reads and writes.
using MyApp.Common.Enums;

namespace MyApp.Domain.Entities;

public class Proveidor
{
    private Proveidor() { }

    public Proveidor(Guid id, int codiEmpresa, int codiProveidor, string nomFiscal, string raoSocial, string adreca, string codiPais,
        string cpost, string poblacio, string provincia, string cif, string telefon, string fax, string persCont, string email,
        string codiCompte, string codiFormaPago, int diaFixe1, int diaFixe2, string codiPaisBanc, string iban, string codiBanc,
        string sucursal, string digCtrl, string numCompta, string dirBanc, string pobBanc, string bancE, string nomBancE,
        PortsEnum ports, string obsPorts, int codiCreditor, decimal dteEspec, decimal dtePpago, decimal retIrpf, decimal financiacio,
        int codiModalitatIva, string codiMonedaFac, string codiIdioma, int codiBancEmpresa, bool actiu, string observacio,
        DateTime dhAlta, string bicSepa, ClasseTercerEnum codiClasseProveidor, string codiSiiIdType)
    {
        Id = id;
        CodiEmpresa = codiEmpresa;
        CodiProveidor = codiProveidor;
        CodiSiiIdType = codiSiiIdType;
        ModificarProveidor(nomFiscal, raoSocial, adreca, codiPais, cpost, poblacio, provincia, cif, telefon, fax, persCont, email,
            codiCompte, codiFormaPago, diaFixe1, diaFixe2, codiPaisBanc, iban, codiBanc, sucursal, digCtrl, numCompta, dirBanc, pobBanc,
            bancE, nomBancE, ports, obsPorts, codiCreditor, dteEspec, dtePpago, retIrpf, financiacio, codiModalitatIva, codiMonedaFac,
            codiIdioma, codiBancEmpresa, actiu, observacio, dhAlta, bicSepa, codiClasseProveidor);
    }

    public Guid Id { get; private set; }
    public int CodiEmpresa { get; private set; }
    public int CodiProveidor { get; private set; }
    public string NomFiscal { get; private set; }
    public string RaoSocial { get; private set; }
    public string Adreca { get; private set; }
    public string CodiPais { get; private set; }
    public string Cpost { get; private set; }
    public string Poblacio { get; private set; }
    public string Provincia { get; private set; }
    public string Cif { get; private set; }
    public string Telefon { get; private set; }
    public string Fax { get; private set; }
    public string PersCont { get; private set; }
    public string Email { get; private set; }
    public string CodiCompte { get; private set; }
    public string CodiFormaPago { get; private set; }
    public int DiaFixe1 { get; private set; }
    public int DiaFixe2 { get; private set; }
    public string CodiPaisBanc { get; private set; }
    public string Iban { get; private set; }
    public string CodiBanc { get; private set; }
    public string Sucursal { get; private set; }
    public string DigCtrl { get; private set; }
    public string NumCompta { get; private set; }
    public string DirBanc { get; private set; }
    public string PobBanc { get; private set; }
    public string BancE { get; private set; }
    public string NomBancE { get; private set; }
    public PortsEnum CodiPorts { get; private set; }
    public string ObsPorts { get; private set; }
    public int CodiCreditor { get; private set; }
    public decimal DteEspec { get; private set; }
    public decimal DtePpago { get; private set; }
    public decimal RetIrpf { get; private set; }
    public decimal Financiacio { get; private set; }
    public int CodiModalitatIva { get; private set; }
    public string CodiMonedaFac { get; private set; }
    public string CodiIdioma { get; private set; }
    public int CodiBancEmpresa { get; private set; }
    public bool Actiu { get; private set; }
    public string Observacio { get; private set; }
    public DateTime DhAlta { get; private set; }
    public string BicSepa { get; private set; }
    public ClasseTercerEnum CodiClasseProveidor { get; private set; }
    public string CodiSiiIdType { get; private set; }

    public Pais Pais { get; private set; }
    public Pais PaisBanc { get; private set; }
    public Moneda Moneda { get; private set; }
    public Compte CompteComptable { get; private set; }
    public Creditor Creditor { get; private set; }
    public FormaPago FormaPago { get; private set; }
    public ModalitatIva ModalitatIva { get; private set; }
    public Banc Banc { get; private set; }
    public SiiIdType SiiIdType { get; private set; }
    public Idioma Idioma { get; private set; }
    public List<ProveidorPreuEspecial> PreusEspecials { get; private set; } = new();

    public void ModificarProveidor(string nomFiscal, string raoSocial, string adreca, string codiPais, string cpost, string poblacio,
        string provincia, string cif, string telefon, string fax, string persCont, string email, string codiCompte, string codiFormaPago,
        int diaFixe1, int diaFixe2, string codiPaisBanc, string iban, string codiBanc, string sucursal, string digCtrl, string numCompta,
        string dirBanc, string pobBanc, string bancE, string nomBancE, PortsEnum ports, string obsPorts, int codiCreditor,
        decimal dteEspec, decimal dtePpago, decimal retIrpf, decimal financiacio, int codiModalitatIva, string codiMonedaFac,
        string codiIdioma, int codiBancEmpresa, bool actiu, string observacio, DateTime dhAlta, string bicSepa,
        ClasseTercerEnum codiClasseProveidor)
    {
        NomFiscal = nomFiscal; RaoSocial = raoSocial; Adreca = adreca; CodiPais = codiPais; Cpost = cpost; Poblacio = poblacio;
        Provincia = provincia; Cif = cif; Telefon = telefon; Fax = fax; PersCont = persCont; Email = email; CodiCompte = codiCompte;
        CodiFormaPago = codiFormaPago; DiaFixe1 = diaFixe1; DiaFixe2 = diaFixe2; CodiPaisBanc = codiPaisBanc; Iban = iban;
        CodiBanc = codiBanc; Sucursal = sucursal; DigCtrl = digCtrl; NumCompta = numCompta; DirBanc = dirBanc; PobBanc = pobBanc;
        BancE = bancE; NomBancE = nomBancE; CodiPorts = ports; ObsPorts = obsPorts; CodiCreditor = codiCreditor; DteEspec = dteEspec;
        DtePpago = dtePpago; RetIrpf = retIrpf; Financiacio = financiacio; CodiModalitatIva = codiModalitatIva;
        CodiMonedaFac = codiMonedaFac; CodiIdioma = codiIdioma; CodiBancEmpresa = codiBancEmpresa; Actiu = actiu;
        Observacio = observacio; DhAlta = dhAlta; BicSepa = bicSepa; CodiClasseProveidor = codiClasseProveidor;
    }

    // Each article's prices are numbered on their own: the next NumReg follows the highest one of that article.
    public ProveidorPreuEspecial AfegirPreuEspecial(Guid id, string codiArticle, string articleProveidor, decimal preu, decimal dteUnit,
        decimal porDte1, decimal porDte2, DateTime dataIni, DateTime dataFin)
    {
        var numReg = PreusEspecials.Where(p => p.CodiArticle == codiArticle).Select(p => p.NumReg).DefaultIfEmpty(0).Max() + 1;
        var preuEspecial = new ProveidorPreuEspecial(id, CodiEmpresa, CodiProveidor, codiArticle, numReg);
        preuEspecial.Modificar(articleProveidor, preu, dteUnit, porDte1, porDte2, dataIni, dataFin);
        PreusEspecials.Add(preuEspecial);
        return preuEspecial;
    }

    public ProveidorPreuEspecial ModificarPreuEspecial(string codiArticle, int numReg, string articleProveidor, decimal preu,
        decimal dteUnit, decimal porDte1, decimal porDte2, DateTime dataIni, DateTime dataFin)
    {
        var preuEspecial = PreusEspecials.FirstOrDefault(p => p.CodiArticle == codiArticle && p.NumReg == numReg);
        preuEspecial?.Modificar(articleProveidor, preu, dteUnit, porDte1, porDte2, dataIni, dataFin);
        return preuEspecial;
    }

    public void EliminarPreuEspecial(string codiArticle, int numReg)
        => PreusEspecials.RemoveAll(p => p.CodiArticle == codiArticle && p.NumReg == numReg);
}

public class ProveidorPreuEspecial
{
    private ProveidorPreuEspecial() { }

    internal ProveidorPreuEspecial(Guid id, int codiEmpresa, int codiProveidor, string codiArticle, int numReg)
    {
        Id = id; CodiEmpresa = codiEmpresa; CodiProveidor = codiProveidor; CodiArticle = codiArticle; NumReg = numReg;
    }

    public Guid Id { get; private set; }
    public int CodiEmpresa { get; private set; }
    public int CodiProveidor { get; private set; }
    public string CodiArticle { get; private set; }
    public int NumReg { get; private set; }
    public string ArticleProveidor { get; private set; }
    public decimal Preu { get; private set; }
    public decimal DteUnit { get; private set; }
    public decimal PorDte1 { get; private set; }
    public decimal PorDte2 { get; private set; }
    public DateTime DataIni { get; private set; }
    public DateTime DataFin { get; private set; }

    public Article Article { get; private set; }
    public Proveidor Proveidor { get; private set; }

    internal void Modificar(string articleProveidor, decimal preu, decimal dteUnit, decimal porDte1, decimal porDte2, DateTime dataIni, DateTime dataFin)
    {
        ArticleProveidor = articleProveidor; Preu = preu; DteUnit = dteUnit; PorDte1 = porDte1; PorDte2 = porDte2; DataIni = dataIni; DataFin = dataFin;
    }
}

public class Article
{
    public Guid Id { get; set; }
    public int CodiEmpresa { get; set; }
    public string CodiArticle { get; set; }
    public string NomArticle { get; set; }
}

public class Pais
{
    public string CodiPais { get; set; }
    public string NomPais { get; set; }
}

public class Moneda
{
    public string CodiMoneda { get; set; }
    public string NomMoneda { get; set; }
    public int DecimalPreu { get; set; }
}

public class Compte
{
    public int CodiEmpresa { get; set; }
    public string CodiCompte { get; set; }
    public string NomCompte { get; set; }
}

public class Creditor
{
    public int CodiEmpresa { get; set; }
    public int CodiCreditor { get; set; }
    public string NomFiscal { get; set; }
}

public class FormaPago
{
    public string CodiFormaPago { get; set; }
    public string NomFormaPago { get; set; }
    public TipusEfecteCobramentEnum TipusEfecteCobrament { get; set; }
}

public class ModalitatIva
{
    public int CodiModalitatIva { get; set; }
    public string Descripcio { get; set; }
}

public class Banc
{
    public string CodiBanc { get; set; }
    public string NomBanc { get; set; }
    public string BicSepa { get; set; }
}

public class BancEmpresa
{
    public int CodiEmpresa { get; set; }
    public int CodiBancEmpresa { get; set; }
    public string NomBanc { get; set; }
}

public class SiiIdType
{
    public string CodiSiiIdType { get; set; }
    public string NomSiiIdType { get; set; }
}

public class Idioma
{
    public string CodiIdioma { get; set; }
    public string NomIdioma { get; set; }
}

public class Parametre
{
    public int CodiEmpresa { get; set; }
    public int CodiParametre { get; set; }
    public string Valor { get; set; }
}

// Only named as a type argument by the plug-in's handlers.
public class OfertaVenta
{
}
