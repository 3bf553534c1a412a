/*
 * Creates or updates a currency through the single p_DovizKaydet procedure, with the request ID
 * choosing the path: -1 reads the result as decimal, any other value as int. Both paths send the
 * same five parameters and return either the ID from the procedure's first result value or the
 * procedure's error message. Exceptions, including the Doviz permission failure, are caught and
 * returned as failed Responses.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.Currency.Entity;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.Currency.CreateCurrency;

public class CreateCurrencyRequestHandler : IRequestHandler<CreateCurrencyRequest, Response<CreateCurrencyResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly UserPermissionService _permission;
    public CreateCurrencyRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission, IBankRepository bankRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
        _permission = permission;

    }
    public async Task<Response<CreateCurrencyResponse>> Handle(CreateCurrencyRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.Doviz)
            { throw new ForbiddenException(); }

            string userName = _contextAccessor.HttpContext.User.GetUserName();
            var userId = _contextAccessor.HttpContext.User.GetUserIdValue();
            string fullName = _contextAccessor.HttpContext.User.GetFullName();
            var branchId = _contextAccessor.HttpContext.User.GetBranchId();

            // These keys must match the p_DovizKaydet parameter names; IsDefault is sent as Sec
            // and Order as Sira.
            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID },
                { "DovizKod", request.CurrencyCode },
                { "DovizIsim", request.CurrencyName },
                { "Sira", request.Order },
                { "Sec", request.IsDefault }
            };

            // It stays 0 when the procedure succeeds but returns no rows, because FirstOrDefault
            // then yields the type's default.
            int currencyId = 0;
            if (request.ID == -1)
            {
                // For a new currency the first value is read as decimal. Convert.ToInt32 rounds it
                // to the nearest integer with ties to even, so 42.5 becomes 42, and a value
                // outside the int range throws OverflowException, which lands in the catch.
                StoredProcedureResult<decimal> saveResult = await _storedProcedureRepository.ExecuteQueryAsync<decimal>("p_DovizKaydet", parameters);
                if (!saveResult.IsSuccess)
                {
                    return Response<CreateCurrencyResponse>.Fail(saveResult.ErrorMessage);
                }
                else
                {
                    currencyId = Convert.ToInt32(saveResult.Data.FirstOrDefault());
                }
            }
            else
            {
                // For an existing currency the first value is read straight as int, so the
                // response carries whatever ID the procedure reports.
                StoredProcedureResult<int> saveResult = await _storedProcedureRepository.ExecuteQueryAsync<int>("p_DovizKaydet", parameters);
                if (!saveResult.IsSuccess)
                {
                    return Response<CreateCurrencyResponse>.Fail(saveResult.ErrorMessage);
                }
                else
                {
                    currencyId = saveResult.Data.FirstOrDefault();
                }
            }


            return Response<CreateCurrencyResponse>.SuccessResult(new CreateCurrencyResponse { CurrencyId = currencyId });
        }
        catch (Exception ex)
        {
            return Response<CreateCurrencyResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
        }
    }
}
