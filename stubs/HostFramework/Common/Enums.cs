// Stand-in for the ERP host library MyApp.Common (MyApp.Common.Enums): the enums and the combo wrappers of enums.
using System.ComponentModel.DataAnnotations;

namespace MyApp.Common.Enums;

// One action, one value: the form view, the supplier controller and the special-price controllers name them differently.
public enum FormAction
{
    none = 0,
    Add = 1, Create = 1, alta = 1,
    Update = 2, ReadModificable = 2, modificar = 2,
    Clone = 3, clonar = 3
}

public enum ClasseTercerEnum
{
    [Display(Name = "Genèric")] Generic = 0,
    [Display(Name = "Intracomunitari")] Intracomunitari = 1,
    [Display(Name = "Extracomunitari")] Extracomunitari = 2
}

public enum PortsEnum
{
    [Display(Name = "Servei")] Service = 0,
    [Display(Name = "Pagats")] Pagats = 1,
    [Display(Name = "Deguts")] Deguts = 2
}

public enum SNEnum { S, N }

public enum TipusEfecteCobramentEnum { REBUT, DOMI, TRANSF }

public class ClasseTercerTypeWrapper
{
    public ClasseTercerEnum Type { get; set; }
    public string DisplayText { get; set; } = string.Empty;
}

public class PortTypeWrapper
{
    public PortsEnum Type { get; set; }
    public string DisplayText { get; set; } = string.Empty;
}
