/*
 * Declares the parameterless MediatR request for the full bank account list; its handler and
 * response type are defined in the GetBankAccountsFull namespace.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;

namespace ZensaRo.Application.Features.Bank.GetBankAccounts_Full;

public class GetBankAccountsFullRequest : IRequest<Response<GetBankAccountsFull.GetBankAccountsFullResponse>>
{
}
