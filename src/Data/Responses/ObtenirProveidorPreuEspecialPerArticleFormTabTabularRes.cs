/*
 * Mutable row shape for a tab grid that lists supplier special prices for one article, keyed by
 * company, supplier and record number.
 */
using MyApp.Application.Abstractions.Dtos;
using System;

namespace MyApp.Proveidors.StdFormPlugin.Data.Responses;
public class ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes
    : IDtoData
{
    #region Associacio a altres entitats

    #endregion

    #region Primary Keys

    /// <summary>
    /// Together with CodiProveidor and NumReg, these three ints form the row's primary key.
    /// </summary>
    public int CodiEmpresa { get; set; }
    public int CodiProveidor { get; set; }
    public int NumReg { get; set; }

    #endregion

    #region Propietats


    public decimal Preu { get; set; }
    public decimal DescompteUnitari { get; set; }
    public decimal PercentDescompte1 { get; set; }
    public decimal PercentDescompte2 { get; set; }
    public string NomProveidor { get; set; } = string.Empty;
    public string CodiArticle { get; set; } = string.Empty;
    public string ArticleProveidor { get; set; } = string.Empty;
    /// <summary>
    /// Non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than null.
    /// </summary>
    public DateTime Dataini { get; set; }
    public DateTime Datafin { get; set; }

    #endregion
}
