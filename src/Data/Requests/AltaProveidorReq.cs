using System;
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Requests;

/// <summary>
/// Create a new Proveidor.
/// </summary>
public record AltaProveidorReq : IFeatureReq, IRequest<Result<AltaProveidorRes>>
{
    // Primary Key
    // Integer
    public int CodiEmpresa { get; init; }

    // Primary Key
    // Integer
    public int CodiProveidor { get; init; }

    // Required
    // Varchar[Max_Length(40)]
    public string NomFiscal { get; init; } = string.Empty;

    // Required
    // Varchar[Max_Length(40)]
    public string RaoSocial { get; init; } = string.Empty;

    // Varchar[Max_Length(40)]
    public string Adreca { get; init; } = string.Empty;

    // Required
    // PaĒs
    // Varchar[Max_Length(3)]
    public string CodiPais { get; init; } = string.Empty;

    // Varchar[Max_Length(10)]
    public string Cpost { get; init; } = string.Empty;

    // Varchar[Max_Length(25)]
    public string Poblacio { get; init; } = string.Empty;

    // Varchar[Max_Length(25)]
    public string Provincia { get; init; } = string.Empty;

    // Required
    // Cif / NIF
    // Varchar[Max_Length(15)]
    public string Cif { get; init; } = string.Empty;

    // Varchar[Max_Length(9)]
    public string Telefon { get; init; } = string.Empty;

    // Varchar[Max_Length(9)]
    public string Fax { get; init; } = string.Empty;

    // Varchar[Max_Length(40)]
    public string PersCont { get; init; } = string.Empty;

    // Varchar[Max_Length(40)]
    public string Email { get; init; } = string.Empty;

    // Compte proveĻdor
    // Varchar[Max_Length(8)]
    public string CodiCompte { get; init; } = string.Empty;

    // Forma de pagament
    // Varchar[Max_Length(4)]
    public string CodiFormaPago { get; init; } = string.Empty;

    // Dia Fix1
    // Smallint
    public int DiaFixe1 { get; init; }

    // Dia Fix2
    // Smallint
    public int DiaFixe2 { get; init; }

    // PaĒs bancari
    // Varchar[Max_Length(3)]
    public string CodiPaisBanc { get; init; } = string.Empty;

    // Varchar[Max_Length(50)]
    public string Iban { get; init; } = string.Empty;

    // Varchar[Max_Length(4)]
    public string CodiBanc { get; init; } = string.Empty;

    // Varchar[Max_Length(4)]
    public string Sucursal { get; init; } = string.Empty;

    // Varchar[Max_Length(2)]
    public string DigCtrl { get; init; } = string.Empty;

    // Varchar[Max_Length(10)]
    public string NumCompta { get; init; } = string.Empty;

    // Varchar[Max_Length(40)]
    public string DirBanc { get; init; } = string.Empty;

    // Varchar[Max_Length(25)]
    public string PobBanc { get; init; } = string.Empty;

    // Banc extern
    // Varchar[Max_Length(4)]
    public string BancE { get; init; } = string.Empty;

    // Varchar[Max_Length(40)]
    public string NomBancE { get; init; } = string.Empty;

    // Varchar[Max_Length(1)]
    public PortsEnum Ports { get; init; }

    // Varchar[Max_Length(25)]
    public string ObsPorts { get; init; } = string.Empty;

    // Descompte / especial ???
    // Decimal(5,2)
    public decimal DteEspec { get; init; }

    // Descompte pronto pago
    // Decimal(5,2)
    public decimal DtePpago { get; init; }

    // Decimal(5,2)
    public decimal RetIrpf { get; init; }

    // Decimal(5,2)
    public decimal Financiacio { get; init; }

    // ModalitatIva
    // Smallint
    public int CodiModalitatIva { get; init; }

    // Moneda
    // Varchar[Max_Length(3)]
    public string CodiMonedaFac { get; init; } = string.Empty;

    // Idioma Facturaci?
    // Varchar[Max_Length(3)]
    public string CodiIdioma { get; init; } = string.Empty;

    // Smallint
    public int CodiBancEmpresa { get; init; }

    // Bit
    public bool Actiu { get; init; }

    // Varchar[Max_Length(255)]
    public string Observacio { get; init; } = string.Empty;

    // Data creaci?
    // Datetime
    public DateTime DhAlta { get; init; }

    // Codi bic/sepa
    // Varchar[Max_Length(11)]
    public string BicSepa { get; init; } = string.Empty;

    // Classe del proveĻdor
    // Tinyint
    public ClasseTercerEnum CodiProveidorClasse { get; init; }

    // No disponible
    // Varchar[Max_Length(1)]
    public string CodiSiiIdType { get; init; } = string.Empty;

    // Idenbtificador de creditor SEPA (Fixed Length)
    // Integer
    public int CodiCreditor { get; init; }
}
