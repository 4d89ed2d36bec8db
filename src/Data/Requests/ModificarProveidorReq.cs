/*
 * Carries every editable field of one supplier as a MediatR request whose handler answers with a
 * Result of ModificarProveidorRes. Being a record with init accessors, its values are set only
 * when it is created, and two requests compare equal field by field. Every string defaults to
 * empty instead of null, so an omitted text field arrives as "". Numbers, dates, booleans and
 * enums default to their zero value.
 */
using MediatR;
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Common.Enums;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;

namespace MyApp.Proveidors.StdFormPlugin.Data.Requests;

/// <summary>
/// Modify a Proveidor.
/// </summary>
public record ModificarProveidorReq : IFeatureReq, IRequest<Result<ModificarProveidorRes>>
{
    /// <summary>
    /// With CodiProveidor, this names the supplier, the same pair that ProveidorPkeysReq holds.
    /// </summary>
    public int CodiEmpresa { get; init; }
    public int CodiProveidor { get; init; }
    public string NomFiscal { get; init; } = string.Empty;
    public string RaoSocial { get; init; } = string.Empty;
    public string Adreca { get; init; } = string.Empty;
    public string CodiPais { get; init; } = string.Empty;
    public string Cpost { get; init; } = string.Empty;
    public string Poblacio { get; init; } = string.Empty;
    public string Provincia { get; init; } = string.Empty;
    public string Cif { get; init; } = string.Empty;
    public string Telefon { get; init; } = string.Empty;
    public string Fax { get; init; } = string.Empty;
    public string PersCont { get; init; } = string.Empty;
    public string Email { get; init; } = string.Empty;
    public string CodiCompte { get; init; } = string.Empty;
    public string CodiFormaPago { get; init; } = string.Empty;
    /// <summary>
    /// Left unset, the fixed days arrive as 0.
    /// </summary>
    public int DiaFixe1 { get; init; }
    public int DiaFixe2 { get; init; }
    public string CodiPaisBanc { get; init; } = string.Empty;
    public string Iban { get; init; } = string.Empty;
    public string CodiBanc { get; init; } = string.Empty;
    public string Sucursal { get; init; } = string.Empty;
    public string DigCtrl { get; init; } = string.Empty;
    public string NumCompta { get; init; } = string.Empty;
    public string DirBanc { get; init; } = string.Empty;
    public string PobBanc { get; init; } = string.Empty;
    public string BancE { get; init; } = string.Empty;
    public string NomBancE { get; init; } = string.Empty;
    /// <summary>
    /// Left unset, this and CodiProveidorClasse hold the enum's zero value.
    /// </summary>
    public PortsEnum Ports { get; init; }
    public string ObsPorts { get; init; } = string.Empty;
    public decimal DteEspec { get; init; }
    public decimal DtePpago { get; init; }
    public decimal RetIrpf { get; init; }
    public decimal Financiacio { get; init; }
    public int CodiModalitatIva { get; init; }
    public string CodiMonedaFac { get; init; } = string.Empty;
    public string CodiIdioma { get; init; } = string.Empty;
    public int CodiBancEmpresa { get; init; }
    public bool Actiu { get; init; }
    public string Observacio { get; init; } = string.Empty;
    /// <summary>
    /// Left unset, this is DateTime.MinValue.
    /// </summary>
    public DateTime DhAlta { get; init; }
    public string BicSepa { get; init; } = string.Empty;
    public ClasseTercerEnum CodiProveidorClasse { get; init; }
    public string CodiSiiIdType { get; init; } = string.Empty;
    public int CodiCreditor { get; init; }
}
