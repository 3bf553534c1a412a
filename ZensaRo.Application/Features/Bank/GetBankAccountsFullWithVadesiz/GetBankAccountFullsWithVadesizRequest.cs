/*
 * Returns bank accounts filtered by one boolean flag. It runs p_BankaHesaplariGetir_Full_Vadesiz
 * through EF Core's SqlQueryRaw, which fills BankAccountsFullWithIdsDto rows directly, with no
 * manual mapping. The DbContext and the permission service arrive through a primary constructor.
 * This handler has no try/catch, so a ForbiddenException or a database error propagates to the
 * caller instead of becoming a Fail response.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.SqlClient;
using ZensaRo.Domain.Common;
namespace ZensaRo.Application.Features.Bank.GetBankAccountsFullWithVadesiz;

public class GetBankAccountsFullWithVadesizRequest : IRequest<Response<GetBankAccountsFullWithVadesizResponse>>
{
    public bool Vadesiz { get; set; }
}


public class GetBankAccountsFullWithVadesizRequestHandler(AppDbContext dbContext, UserPermissionService permission) : IRequestHandler<GetBankAccountsFullWithVadesizRequest, Response<GetBankAccountsFullWithVadesizResponse>>
{
    public async Task<Response<GetBankAccountsFullWithVadesizResponse>> Handle(GetBankAccountsFullWithVadesizRequest request, CancellationToken cancellationToken)
    {

        if (!permission.UserPermissions.Banka)
        {
            throw new ForbiddenException();
        }
        if (!permission.UserPermissions.BankaTanimlamaGor)
        {
            throw new ForbiddenException();
        }

        GetBankAccountsFullWithVadesizResponse response = new GetBankAccountsFullWithVadesizResponse();
        // The flag is bound through a SqlParameter named in the raw SQL text. EF Core fills the
        // DTO by matching the procedure's column names to its property names. The cancellation
        // token is honoured only in this call.
        response.Data = await dbContext.Database
            .SqlQueryRaw<Models.Bank.Dtos.BankAccountsFullWithIdsDto>("p_BankaHesaplariGetir_Full_Vadesiz @Vadesiz", new SqlParameter("@Vadesiz", request.Vadesiz))
        .ToListAsync(cancellationToken);
        return Response<GetBankAccountsFullWithVadesizResponse>.SuccessResult(response);
    }
}

public class GetBankAccountsFullWithVadesizRequestValidator : AbstractValidator<GetBankAccountsFullWithVadesizRequest>
{
    public GetBankAccountsFullWithVadesizRequestValidator()
    {
    }
}

public class GetBankAccountsFullWithVadesizResponse
{
    /// <summary>
    /// Starts as an empty list, so Data is never null before the query result is assigned.
    /// </summary>
    public List<Models.Bank.Dtos.BankAccountsFullWithIdsDto> Data { get; set; } = new();
}
