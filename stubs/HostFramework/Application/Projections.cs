// Stand-in for the ERP host library MyApp.Application (Features.*.Projections): the reference rows as the combos show them.
using MyApp.Common.Enums;

namespace MyApp.Application.Features.PaisFeatures.Projections
{
    public class PaisMinimalRes { public string CodiPais { get; set; } public string NomPais { get; set; } }
}
namespace MyApp.Application.Features.MonedaFeatures.Projections
{
    public class MonedaMinimalRes { public string CodiMoneda { get; set; } public string NomMoneda { get; set; } public int DecimalPreu { get; set; } }
}
namespace MyApp.Application.Features.IdiomaFeatures.Projections
{
    public class IdiomaMinimalRes { public string CodiIdioma { get; set; } public string NomIdioma { get; set; } }
}
namespace MyApp.Application.Features.CompteFeatures.Projections
{
    public class CompteMinimalRes { public string CodiCompte { get; set; } public string NomCompte { get; set; } }
}
namespace MyApp.Application.Features.CreditorFeatures.Projections
{
    public class CreditorMinimalRes { public int CodiCreditor { get; set; } public string NomFiscal { get; set; } }
}
namespace MyApp.Application.Features.FormaPagoFeatures.Projections
{
    public class FormaPagoMinimalRes
    {
        public string CodiFormaPago { get; set; }
        public string NomFormaPago { get; set; }
        public TipusEfecteCobramentEnum TipusEfecteCobrament { get; set; }
    }
}
namespace MyApp.Application.Features.ModalitatIvaFeatures.Projections
{
    public class ModalitatIvaMinimalRes { public int CodiModalitatIva { get; set; } public string Descripcio { get; set; } }
}
namespace MyApp.Application.Features.BancFeatures.Projections
{
    public class BancMinimalRes { public string CodiBanc { get; set; } public string NomBanc { get; set; } public string BicSepa { get; set; } }
}
namespace MyApp.Application.Features.BancEmpreFeatures.Projections
{
    public class BancEmpreMinimalRes { public int CodiEmpresa { get; set; } public int CodiBancEmpresa { get; set; } public string NomBanc { get; set; } }
}
namespace MyApp.Application.Features.SiiIdTypeFeatures.Projections
{
    public class SiiIdTypeMinimalRes { public string CodiSiiIdType { get; set; } public string NomSiiIdType { get; set; } }
}
namespace MyApp.Application.Features.ParametreFeatures.Projections
{
    public class ParametreMinimalRes { public int CodiParametre { get; set; } public string Valor { get; set; } }
}
namespace MyApp.Application.Features.ArticleFeatures.Projections
{
    public class ArticleMinimalRes { public string CodiArticle { get; set; } public string NomArticle { get; set; } }
}
