/*
 * Declares the steps for filling in a supplier model piece by piece: working company, registration
 * date, accounting account, fiscal identity, address, nationality, payment conditions, placeholder
 * bank data and active status. A director calls whichever subset of these steps it needs, in its
 * own order, on the implementation it is given.
 */
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;
using MyApp.Common.Enums;

namespace MyApp.Proveidors.StdFormPlugin.Builders;

public interface IProveidorAddEditModelBuilder
{
    void AssignaDadesTreball(int codiEmpresa);

    void AssignaDates(DateTime dhAlta);

    void AssignaDadesComptables(CompteMinimalRes compta);

    void AssignaDadesFiscals(string nomFiscal, string raoSocial, ClasseTercerEnum classeId, string codiSiiIdType, string cif);

    void AssignaAdreces(string adreca);

    /// <summary>
    /// The one country passed here is also stored as the bank country by the implementation in this
    /// document.
    /// </summary>
    void AssignaNacionalitat(PaisMinimalRes pais, MonedaMinimalRes moneda, IdiomaMinimalRes idioma);

    void AssignaCondicions(string codiFormaPagament, int codiTarifa, int codiModalitatIva);

    void AssignaDadesBancaries(PaisMinimalRes pais);

    void AssignaEstat(bool actiu);
}
