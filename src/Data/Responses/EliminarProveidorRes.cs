/*
 * Result of deleting a supplier, holding only a code and a message that defaults to empty.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;

namespace MyApp.Proveidors.StdFormPlugin.Data.Responses;
public record EliminarProveidorRes
: IEliminarRes
{
	#region ResultCode

	public int ResultCode { get; init; }
	public string ResultMessage { get; init; } = string.Empty;

	#endregion
}
