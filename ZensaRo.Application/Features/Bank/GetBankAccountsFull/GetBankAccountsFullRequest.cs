/*
 * Answers the parameterless GetBankAccountsFullRequest by running the p_BankaHesaplariGetir_Full
 * stored procedure with no arguments. It first checks the same two bank permission flags as the
 * single-bank query. It then projects each BankaHesaplariFull row onto a smaller
 * BankAccountsFullDto that holds names, codes, numbers and currency. Failures, including the
 * permission checks, come back as Fail responses rather than exceptions.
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
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Bank.GetBankAccountsFull;

/// <summary>
/// The request type comes from the GetBankAccounts_Full namespace, while the response type this
/// handler promises is defined below in this namespace.
/// </summary>
public class GetBankAccountsFullRequestHandler : IRequestHandler<GetBankAccounts_Full.GetBankAccountsFullRequest, Response<GetBankAccountsFullResponse>>
{
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly Services.UserPermissionService permission;

    public GetBankAccountsFullRequestHandler(IStoredProcedureRepository storedProcedureRepository, Services.UserPermissionService permission)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.permission = permission;
    }

    public async Task<Response<GetBankAccountsFullResponse>> Handle(GetBankAccounts_Full.GetBankAccountsFullRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // A ForbiddenException thrown here is caught below and turned into a Fail response.
            if (!permission.UserPermissions.Banka)
            {
                throw new ForbiddenException();
            }
            if (!permission.UserPermissions.BankaTanimlamaGor)
            {
                throw new ForbiddenException();
            }

            // Null is passed in place of a parameter dictionary, so the procedure is called
            // without arguments.
            StoredProcedureResult<Models.Bank.Entity.BankaHesaplariFull?> result = await storedProcedureRepository.ExecuteQueryAsync<Models.Bank.Entity.BankaHesaplariFull>("p_BankaHesaplariGetir_Full", null);

            // Only eight columns are copied. Bank and branch are carried by name rather than by
            // ID, unlike the single-bank query's DTO.
            var dataAccountList = result.Data.Select(x => new ZensaRo.Domain.Entities.Settings.BankAccountsFullDto
            {
                ID = x.ID,
                BankName = x.BankaAdi,
                BranchName = x.SubeAdi,
                AccountCode = x.HesapKodu,
                AccountNumber= x.HesapNo,
                IBAN = x.IBAN,
                AccountName = x.HesapAdi,
                CurrencyType = x.DovizTipi
            }).ToList();

            GetBankAccountsFullResponse getBankAccountResponse = new GetBankAccountsFullResponse() { Data = dataAccountList };
            return Response<GetBankAccountsFullResponse>.SuccessResult(getBankAccountResponse);
        }
        catch (Exception ex)
        {
            return Response<GetBankAccountsFullResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

public class GetBankAccountsFullRequestValidator : AbstractValidator<GetBankAccounts_Full.GetBankAccountsFullRequest>
{
    public GetBankAccountsFullRequestValidator()
    {
    }
}

public class GetBankAccountsFullResponse
{
    public List<ZensaRo.Domain.Entities.Settings.BankAccountsFullDto> Data { get; set; }
}
