/*
 * Returns a customer's balance lines, one for each row produced by p_CariBakiyeGetir. Both the
 * Cari and CariKartGor permissions must be granted. The procedure rows are mapped field by field
 * into CustomerBalanceProcedureDto objects and wrapped in the response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Customer.GetCustomerBalanceProcedure;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.Customer.GetCustomerBalanceProcedure;

public class GetCustomerBalanceProcedureRequestHandler : IRequestHandler<GetCustomerBalanceProcedureRequest, Response<GetCustomerBalanceProcedureResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    public GetCustomerBalanceProcedureRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    public async Task<Response<GetCustomerBalanceProcedureResponse>> Handle(GetCustomerBalanceProcedureRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Both flags are required; missing either one throws, and the catch below turns it
            // into a failed Response.
            if (!_permission.UserPermissions.Cari)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.CariKartGor)
                throw new ForbiddenException();


            var parameters = new Dictionary<string, object>
            {
                { "CariID", request.CariID }
            };
            var result = await _storedProcedureRepository.ExecuteQueryAsync<CariBakiyeProcedure>("p_CariBakiyeGetir", parameters);
            // An empty or null result is reported as a Fail with a not-found message, not as a
            // success with an empty list, unlike the repository-based balance handler.
            if (result?.Data == null || !result.Data.Any())
                return Response<GetCustomerBalanceProcedureResponse>.Fail("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            // Row order from the procedure is kept, and each DTO property copies one entity column
            // directly.
            var data = result.Data
                .Select(x => new CustomerBalanceProcedureDto
                {
                    RowNumber = x.Sira,
                    CurrencyName = x.ParaBirimi,
                    CurrencyCode = x.ParaCinsi,
                    Debit = x.Borc,
                    Credit = x.Alacak,
                    Balance = x.Bakiye,
                    DebitCreditStatus = x.BorcAlacakBilgi,
                    ExchangeRate = x.Kur,
                    TLAmount = x.TL

                }).ToList();

            return Response<GetCustomerBalanceProcedureResponse>.SuccessResult(new GetCustomerBalanceProcedureResponse
            {
                Data = data
            });
        }
        catch (Exception ex)
        {
            // Exception messages are appended to the generic prefix and returned to the caller.
            return Response<GetCustomerBalanceProcedureResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
