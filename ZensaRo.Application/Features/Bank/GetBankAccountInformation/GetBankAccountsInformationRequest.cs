/*
 * Declares the MediatR request that carries a single required ID and expects a Response wrapping
 * GetBankAccountsInformationResponse.
 */
using System.ComponentModel.DataAnnotations;
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using FluentValidation;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Bank.GetBankAccountInformation;

public class GetBankAccountsInformationRequest : IRequest<Response<GetBankAccountsInformationResponse>>
{
    [Required]
    [SwaggerSchema("ID (zorunlu)", Nullable = false)]
    public required int ID { get; set; }
}
