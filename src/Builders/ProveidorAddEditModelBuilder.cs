/*
 * Implements the supplier model builder by writing each step's values straight onto one private
 * ProveidorModel instance. Steps can be called in any order and repeated; a later call overwrites
 * the earlier values. GetModel hands out the current instance marked as new and clean, then starts
 * a fresh one, so each returned model is separate from the next build.
 */
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Common.Enums;

namespace MyApp.Proveidors.StdFormPlugin.Builders;

public class ProveidorAddEditModelBuilder : IProveidorAddEditModelBuilder
{
    /// <summary>
    /// The model under construction, replaced by Reset after every GetModel call.
    /// </summary>
    private ProveidorModel _model = new ProveidorModel();

    public ProveidorAddEditModelBuilder()
    {
        Reset();
    }

    public void Reset()
    {
        this._model = new ProveidorModel();
    }

    public void AssignaDadesTreball(int codiEmpresa)
    {
        this._model.CodiEmpresa = codiEmpresa;
    }

    public void AssignaDates(DateTime dhAlta)
    {
        this._model.DhAlta = dhAlta;
    }

    public void AssignaDadesComptables(CompteMinimalRes compta)
    {
        this._model.CompteComptable = compta;
    }

    public void AssignaDadesFiscals(string nomFiscal, string raoSocial, ClasseTercerEnum classeId, string codiSiiIdType, string cif)
    {
        this._model.NomFiscal = nomFiscal;
        this._model.RaoSocial = raoSocial;
        this._model.CodiProveidorClasse = classeId;
        this._model.CodiSiiIdType = codiSiiIdType;
        this._model.Cif = cif;
    }

    public void AssignaAdreces(string adreca)
    {
        this._model.Adreca = adreca;
    }

    public void AssignaNacionalitat(PaisMinimalRes pais, MonedaMinimalRes moneda, IdiomaMinimalRes idioma)
    {
        this._model.Pais = pais;
        // The bank country starts out equal to the supplier's country.
        this._model.PaisBanc = pais;
        this._model.Moneda = moneda;
        this._model.Idioma = idioma;
    }

    public void AssignaCondicions(string codiFormaPagament, int codiTarifa, int codiModalitatIva)
    {
        this._model.CodiFormaPago = codiFormaPagament;
        this._model.CodiModalitatIva = codiModalitatIva;
    }

    /// <summary>
    /// Fills a zeroed placeholder account. The IBAN prefix is the country code followed by two zero
    /// check digits, so a country code "ES" gives Iban "ES00". pais must not be null, because its
    /// CodiPais is read.
    /// </summary>
    public void AssignaDadesBancaries(PaisMinimalRes pais)
    {
        this._model.Iban = pais.CodiPais + "00";
        this._model.CodiBanc = "0000";
        this._model.Sucursal = "0000";
        this._model.DigCtrl = "00";
        this._model.NumCompta = "0000000000";
    }

    public void AssignaEstat(bool actiu)
    {
        this._model.Actiu = actiu;
    }

    /// <summary>
    /// Marks the model and then calls Reset, so the builder keeps no reference to the returned
    /// model and later Assigna calls go to a new instance.
    /// </summary>
    public ProveidorModel GetModel()
    {
        var model = this._model;
        model.SetIsNew();
        model.SetIsClean();
        this.Reset();
        return model;
    }

}
