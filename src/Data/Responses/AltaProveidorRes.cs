/*
 * Immutable record returned after creating a supplier: the new Id, the supplier key request held
 * under a Dto-named property, and a result code and message.
 */
using MyApp.Application.Infrastructure.Interfaces.Commands;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;
using System;

namespace MyApp.Proveidors.StdFormPlugin.Data.Responses;
public record AltaProveidorRes
 : IAltaRes
{
	#region Associacio a altres entitats

    public Guid Id { get; init; }
	public ProveidorPkeysReq? ProveidorPkeysDto { get; init; }

	#endregion

	#region ResultCode

	public int ResultCode { get; init; }
	public string ResultMessage { get; init; } = string.Empty;

	#endregion
}
