/*
 * Holds one supplier's editable data as properties, each written through the inherited SetField.
 * Lookup properties such as Pais, Banc, Moneda or FormaPago hold a selected projection object.
 * Their setters store that object and then copy its code into the matching plain code property, so
 * choosing an object fills in its key as well. Assigning a code property directly does not update
 * its lookup object, so the two agree only when the lookup is the one set last.
 * CodiIbanNormalitzat is not read back from storage: it is rebuilt on each read from the five
 * bank-account parts.
 */
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Infrastructure.Models;
using MyApp.Common;
using MyApp.Common.Enums;
using MyApp.Domain.Entities;

namespace MyApp.Proveidors.StdFormPlugin.Data.Models;

/// <summary>
/// A new instance starts with empty strings, zero numbers, Actiu false, CodiPort Service,
/// CodiProveidorClasse Generic, DhAlta at the local time of construction and every lookup object
/// unset.
/// </summary>
public class ProveidorModel : BaseModel
{
    public ProveidorModel() { }

    private Guid id;
    public Guid Id
    {
        get => id;
        set => SetField(ref id, value);
    }

    private int codiEmpresa;
    public int CodiEmpresa
    {
        get => codiEmpresa;
        set => SetField(ref codiEmpresa, value);
    }

    private int codiProveidor;
    public int CodiProveidor
    {
        get => codiProveidor;
        set => SetField(ref codiProveidor, value);
    }

    private string nomFiscal = string.Empty;
    public string NomFiscal
    {
        get => nomFiscal;
        set => SetField(ref nomFiscal, value);
    }

    private string raoSocial = string.Empty;
    public string RaoSocial
    {
        get => raoSocial;
        set => SetField(ref raoSocial, value);
    }

    private string adreca = string.Empty;
    public string Adreca
    {
        get => adreca;
        set => SetField(ref adreca, value);
    }

    private string codiPais = string.Empty;
    /// <summary>
    /// Also written by the Pais setter, which puts the chosen country's code here or empty on null;
    /// setting CodiPais directly leaves Pais as it was.
    /// </summary>
    public string CodiPais
    {
        get => codiPais;
        set => SetField(ref codiPais, value);
    }

    private string cpost = string.Empty;
    public string Cpost
    {
        get => cpost;
        set => SetField(ref cpost, value);
    }

    private string poblacio = string.Empty;
    public string Poblacio
    {
        get => poblacio;
        set => SetField(ref poblacio, value);
    }

    private string provincia = string.Empty;
    public string Provincia
    {
        get => provincia;
        set => SetField(ref provincia, value);
    }

    private string cif = string.Empty;
    public string Cif
    {
        get => cif;
        set => SetField(ref cif, value);
    }

    private string telefon = string.Empty;
    public string Telefon
    {
        get => telefon;
        set => SetField(ref telefon, value);
    }

    private string fax = string.Empty;
    public string Fax
    {
        get => fax;
        set => SetField(ref fax, value);
    }

    private string persCont = string.Empty;
    public string PersCont
    {
        get => persCont;
        set => SetField(ref persCont, value);
    }

    private string email = string.Empty;
    public string Email
    {
        get => email;
        set => SetField(ref email, value);
    }

    /// <summary>
    /// Starts at Service, the same value the Port setter falls back to when given null, so a fresh
    /// model and a cleared Port read the same.
    /// </summary>
    private PortsEnum codiPort = PortsEnum.Service;
    public PortsEnum CodiPort
    {
        get => codiPort;
        set => SetField(ref codiPort, value);
    }

    private int codiCreditor;
    /// <summary>
    /// Filled by the Creditor setter; a null Creditor writes 0 here.
    /// </summary>
    public int CodiCreditor
    {
        get => codiCreditor;
        set => SetField(ref codiCreditor, value);
    }

    private string codiCompte = string.Empty;
    public string CodiCompte
    {
        get => codiCompte;
        set => SetField(ref codiCompte, value);
    }

    private string codiFormaPago = string.Empty;
    public string CodiFormaPago
    {
        get => codiFormaPago;
        set => SetField(ref codiFormaPago, value);
    }

    private int diaFixe1;
    public int DiaFixe1
    {
        get => diaFixe1;
        set => SetField(ref diaFixe1, value);
    }

    private int diaFixe2;
    public int DiaFixe2
    {
        get => diaFixe2;
        set => SetField(ref diaFixe2, value);
    }

    private string codiPaisBanc = string.Empty;
    /// <summary>
    /// Kept apart from CodiPais: PaisBanc writes here and Pais writes CodiPais, though both take
    /// CodiPais from the same PaisMinimalRes type.
    /// </summary>
    public string CodiPaisBanc
    {
        get => codiPaisBanc;
        set => SetField(ref codiPaisBanc, value);
    }

    private string iban = string.Empty;
    /// <summary>
    /// First of the five parts joined by the CodiIbanNormalitzat getter, so a change here shows in
    /// that value on its next read.
    /// </summary>
    public string Iban
    {
        get => iban;
        set => SetField(ref iban, value);
    }

    private string codiBanc = string.Empty;
    /// <summary>
    /// Written both directly and by the Banc setter, and whichever runs last wins; its value is the
    /// second part of CodiIbanNormalitzat.
    /// </summary>
    public string CodiBanc
    {
        get => codiBanc;
        set => SetField(ref codiBanc, value);
    }

    private string sucursal = string.Empty;
    public string Sucursal
    {
        get => sucursal;
        set => SetField(ref sucursal, value);
    }

    private string digCtrl = string.Empty;
    public string DigCtrl
    {
        get => digCtrl;
        set => SetField(ref digCtrl, value);
    }

    private string numCompta = string.Empty;
    public string NumCompta
    {
        get => numCompta;
        set => SetField(ref numCompta, value);
    }

    private string bancE = string.Empty;
    public string BancE
    {
        get => bancE;
        set => SetField(ref bancE, value);
    }

    private string nomBancE = string.Empty;
    public string NomBancE
    {
        get => nomBancE;
        set => SetField(ref nomBancE, value);
    }

    private decimal dteEspec;
    public decimal DteEspec
    {
        get => dteEspec;
        set => SetField(ref dteEspec, value);
    }

    private decimal dtePpago;
    public decimal DtePpago
    {
        get => dtePpago;
        set => SetField(ref dtePpago, value);
    }

    private decimal retIrpf;
    public decimal RetIrpf
    {
        get => retIrpf;
        set => SetField(ref retIrpf, value);
    }

    private decimal financiacio;
    public decimal Financiacio
    {
        get => financiacio;
        set => SetField(ref financiacio, value);
    }

    private int codiModalitatIva;
    public int CodiModalitatIva
    {
        get => codiModalitatIva;
        set => SetField(ref codiModalitatIva, value);
    }

    private string codiMonedaFac = string.Empty;
    public string CodiMonedaFac
    {
        get => codiMonedaFac;
        set => SetField(ref codiMonedaFac, value);
    }

    private string codiIdioma = string.Empty;
    public string CodiIdioma
    {
        get => codiIdioma;
        set => SetField(ref codiIdioma, value);
    }

    private int codiBancEmpresa;
    public int CodiBancEmpresa
    {
        get => codiBancEmpresa;
        set => SetField(ref codiBancEmpresa, value);
    }

    private bool actiu;
    public bool Actiu
    {
        get => actiu;
        set => SetField(ref actiu, value);
    }

    private string observacio = string.Empty;
    public string Observacio
    {
        get => observacio;
        set => SetField(ref observacio, value);
    }

    /// <summary>
    /// Takes DateTime.Now when the model is constructed, so a new record carries its local creation
    /// time until DhAlta is assigned.
    /// </summary>
    private DateTime dhAlta = DateTime.Now;
    public DateTime DhAlta
    {
        get => dhAlta;
        set => SetField(ref dhAlta, value);
    }

    private string bicSepa = string.Empty;
    public string BicSepa
    {
        get => bicSepa;
        set => SetField(ref bicSepa, value);
    }

    private string? codiIbanNormalitzat = string.Empty;
    public string? CodiIbanNormalitzat
    {
        // Joins Iban, CodiBanc, Sucursal, DigCtrl and NumCompta with no separator and without
        // reading codiIbanNormalitzat. For example, "ES00", "1234", "5678", "90" and "1234567890"
        // read back as "ES0012345678901234567890". Empty parts simply drop out, so all-empty parts
        // give an empty string rather than null.
        get => Iban + CodiBanc + Sucursal + DigCtrl + NumCompta;
        set => SetField(ref codiIbanNormalitzat, value);
    }

    /// <summary>
    /// Starts at Generic, matching what the ProveidorClasse setter writes when given null.
    /// </summary>
    private ClasseTercerEnum codiProveidorClasse = ClasseTercerEnum.Generic;
    public ClasseTercerEnum CodiProveidorClasse
    {
        get => codiProveidorClasse;
        set => SetField(ref codiProveidorClasse, value);
    }

    private string codiSiiIdType = string.Empty;
    public string CodiSiiIdType
    {
        get => codiSiiIdType;
        set => SetField(ref codiSiiIdType, value);
    }

    private PaisMinimalRes? _pais = null!;
    public PaisMinimalRes? Pais
    {
        get => _pais;
        set
        {
            // The object is stored first and its code copied second, so once the setter returns,
            // Pais and CodiPais agree; null clears the code to empty.
            SetField(ref _pais, value);
            CodiPais = value != null ? value.CodiPais : string.Empty;
        }
    }

    private PaisMinimalRes? _paisBanc = null!;
    public PaisMinimalRes? PaisBanc
    {
        get => _paisBanc;
        set
        {
            SetField(ref _paisBanc, value);
            // Same pattern as Pais, but the code lands in CodiPaisBanc.
            CodiPaisBanc = value != null ? value.CodiPais : string.Empty;
        }
    }

    private BancMinimalRes? _banc = null!;
    public BancMinimalRes? Banc
    {
        get => _banc;
        set
        {
            SetField(ref _banc, value);
            // Because CodiBanc is a part of CodiIbanNormalitzat, choosing a bank changes that
            // value; a null bank empties this part.
            CodiBanc = value != null ? value.CodiBanc : string.Empty;
        }
    }


    private MonedaMinimalRes? _moneda = null!;
    public MonedaMinimalRes? Moneda
    {
        get => _moneda;
        set
        {
            SetField(ref _moneda, value);
            // The object's CodiMoneda goes into CodiMonedaFac.
            CodiMonedaFac = value != null ? value.CodiMoneda : string.Empty;
        }
    }

    private IdiomaMinimalRes? _idioma = null!;
    public IdiomaMinimalRes? Idioma
    {
        get => _idioma;
        set
        {
            SetField(ref _idioma, value);
            CodiIdioma = value != null ? value.CodiIdioma : string.Empty;
        }
    }

    private FormaPagoMinimalRes? _formaPago = null!;
    public FormaPagoMinimalRes? FormaPago
    {
        get => _formaPago;
        set
        {
            SetField(ref _formaPago, value);
            CodiFormaPago = value != null ? value.CodiFormaPago : string.Empty;
        }
    }

    private ModalitatIvaMinimalRes? _modalitatIva = null!;
    public ModalitatIvaMinimalRes? ModalitatIva
    {
        get => _modalitatIva;
        set
        {
            SetField(ref _modalitatIva, value);
            // Integer keys fall back to 0 on null, where string keys fall back to empty;
            // BancEmpresa and Creditor below follow the same rule.
            CodiModalitatIva = value != null ? value.CodiModalitatIva : 0;
        }
    }

    private BancEmpreMinimalRes? _bancEmpresa = null!;
    public BancEmpreMinimalRes? BancEmpresa
    {
        get => _bancEmpresa;
        set
        {
            SetField(ref _bancEmpresa, value);
            CodiBancEmpresa = value != null ? value.CodiBancEmpresa : 0;
        }
    }

    private CreditorMinimalRes? _creditor = null!;
    public CreditorMinimalRes? Creditor
    {
        get => _creditor;
        set
        {
            SetField(ref _creditor, value);
            CodiCreditor = value != null ? value.CodiCreditor : 0;
        }
    }

    private CompteMinimalRes? _compteComptable = null!;
    public CompteMinimalRes? CompteComptable
    {
        get => _compteComptable;
        set
        {
            SetField(ref _compteComptable, value);
            // Copies the account code into CodiCompte; null empties it.
            CodiCompte = value != null ? value.CodiCompte : string.Empty;
        }
    }

    private SiiIdTypeMinimalRes? _siiIdType = null!;
    public SiiIdTypeMinimalRes? SiiIdType
    {
        get => _siiIdType;
        set
        {
            SetField(ref _siiIdType, value);
            // Copies the object's CodiSiiIdType into the string key, or empty when cleared.
            CodiSiiIdType = value != null ? value.CodiSiiIdType : string.Empty;
        }
    }

    private ClasseTercerTypeWrapper? _proveidorClasse = null!;
    public ClasseTercerTypeWrapper? ProveidorClasse
    {
        get => _proveidorClasse;
        set
        {
            SetField(ref _proveidorClasse, value);
            // Takes the enum from the wrapper's Type; null resets to Generic, the field's starting
            // value.
            CodiProveidorClasse = value != null ? value.Type : ClasseTercerEnum.Generic;
        }
    }

    private PortTypeWrapper? _port = null!;
    public PortTypeWrapper? Port
    {
        get => _port;
        set
        {
            SetField(ref _port, value);
            // A null port resets CodiPort to Service, its starting value, rather than leaving the
            // previous port in place.
            CodiPort = value != null ? value.Type : PortsEnum.Service;
        }
    }




}
