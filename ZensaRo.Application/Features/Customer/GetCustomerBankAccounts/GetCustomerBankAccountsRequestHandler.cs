/*
 * Returns a customer's bank accounts by calling the p_CariBankaHesaplari stored procedure with the
 * request's ID and projecting each CariBankaHesaplariV2 row into a CustomerBankAccountsV2Dto. Only
 * the stored-procedure repository and the permission service are kept in fields. The handler
 * follows the same check, query, empty-check and map sequence as the other customer handlers. Any
 * exception thrown inside the try is caught and returned as a Fail response with the Turkish
 * prefix and the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using MediatR;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.Customer.GetCustomerBankAccounts;

public class GetCustomerBankAccountsRequestHandler : IRequestHandler<GetCustomerBankAccountsRequest, Response<GetCustomerBankAccountsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetCustomerBankAccountsRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, ICustomerRepository customerRepository )
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;

    }

    public async Task<Response<GetCustomerBankAccountsResponse>> Handle(GetCustomerBankAccountsRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Cari and CariKartGor are both required; either one false ends the request with a
            // ForbiddenException that the catch reports.
            if (!_permission.UserPermissions.Cari)
            {
                throw new ForbiddenException();
             }


            if (!_permission.UserPermissions.CariKartGor)
            
            {
                throw new ForbiddenException();
             }
            var parameters = new Dictionary<string, object?>
            {
                { "ID", request.ID }
            };

            var result = await _storedProcedureRepository
                .ExecuteQueryAsync<Application.Models.Customer.Entity.CariBankaHesaplariV2>("p_CariBankaHesaplari", parameters);

            // Null and empty results are treated alike: both throw
            // NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException, so the caller sees a
            // failure, never an empty list.
            if (result == null || result.Data == null || !result.Data.Any())
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }

            // Unlike CustomerBankAccountsDto in the account-information handler, this DTO receives
            // DovizKod as CurrencyCode and has no customer code or name.
            var customerBankAccountsV2Dto = result.Data.Select(x => new Models.Customer.Dtos.CustomerBankAccountsV2Dto
            {

                CustomerBankAccountId = x.CariBankaHesaplariID,  
                CustomerId = x.CariID,  
                BankName = x.BankaAdi,  
                BranchName = x.SubeAdi,  
                IbanNumber = x.IbanNo,  
                AccountNumber = x.HesapNumarasi,  
                SwiftCode = x.SwiftKodu,  
                CurrencyId = x.DovizID,
                CurrencyCode = x.DovizKod
                })
            .ToList();


            return Response<GetCustomerBankAccountsResponse>
                .SuccessResult(new GetCustomerBankAccountsResponse
                {
                    Data = customerBankAccountsV2Dto
                });
        }
        catch (Exception ex)
        {
           return Response<GetCustomerBankAccountsResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
