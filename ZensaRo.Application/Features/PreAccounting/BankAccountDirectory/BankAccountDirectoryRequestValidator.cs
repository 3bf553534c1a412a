/*
 * Registers a FluentValidation validator for the directory request that has no rules, so every
 * request passes.
 */
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.PreAccounting.BankAccountDirectory
{
	public class BankAccountDirectoryRequestValidator : AbstractValidator<BankAccountDirectoryRequest>
	{
		public BankAccountDirectoryRequestValidator()
		{
		}
	}
}
