/*
 * Holds one price row linked to a company, a supplier and an article, with properties written
 * through the inherited SetField. Alongside the three codes it carries NumReg, the supplier's own
 * article text, a price, a unit discount, two more discount figures and a DataIni to DataFin
 * range. The Article setter keeps CodiArticle in step with the chosen article, but setting
 * CodiArticle on its own leaves Article unchanged.
 */
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.Application.Infrastructure.Models;
using System;

namespace MyApp.Proveidors.StdFormPlugin.Data.Models;

    /// <summary>
    /// A new instance leaves DataIni and DataFin at default(DateTime), which is DateTime.MinValue,
    /// and Article unset until assigned.
    /// </summary>
    public class ProveidorPreuEspecialModel : BaseModel
    {
        public ProveidorPreuEspecialModel() { }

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

        private string codiArticle = string.Empty;
        public string CodiArticle
        {
            get => codiArticle;
            set => SetField(ref codiArticle, value);
        }

        private int numReg;
        public int NumReg
        {
            get => numReg;
            set => SetField(ref numReg, value);
        }

        private string articleProveidor = null!;
        public string ArticleProveidor
        {
            get => articleProveidor;
            set => SetField(ref articleProveidor, value);
        }

        private decimal preu;
        public decimal Preu
        {
            get => preu;
            set => SetField(ref preu, value);
        }

        private decimal dteUnit;
        public decimal DteUnit
        {
            get => dteUnit;
            set => SetField(ref dteUnit, value);
        }

        private decimal porDte1;
        public decimal PorDte1
        {
            get => porDte1;
            set => SetField(ref porDte1, value);
        }

        private decimal porDte2;
        public decimal PorDte2
        {
            get => porDte2;
            set => SetField(ref porDte2, value);
        }

        private DateTime dataIni;
        public DateTime DataIni
        {
            get => dataIni;
            set => SetField(ref dataIni, value);
        }

        private DateTime dataFin;
        public DateTime DataFin
        {
            get => dataFin;
            set => SetField(ref dataFin, value);
        }

        private ArticleMinimalRes? _article = null!;
        public ArticleMinimalRes? Article
        {
            get => _article;
            set
            {
                // Stores the article first, then copies its CodiArticle; a null article empties
                // CodiArticle.
                SetField(ref _article, value);
                CodiArticle = value != null ? value.CodiArticle : string.Empty;
            }
        }


    }
