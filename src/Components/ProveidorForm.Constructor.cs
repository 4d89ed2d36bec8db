/*
 * Gives ProveidorForm an explicit public parameterless constructor that adds nothing to what
 * ProveidorFormBase sets up.
 */
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;

using Microsoft.AspNetCore.Components;

namespace MyApp.Proveidors.StdFormPlugin.Components;

public partial class ProveidorForm : ProveidorFormBase
{
    public ProveidorForm() { }
}
