/*
 * Returns the balances of a cash desk for a date. After the module and report permissions pass,
 * the handler sends the desk id and date to p_KasaBakiyeGetir and rejects an empty result with a
 * not-found error. The rows are read straight into CaseBalanceDto and then copied into new
 * instances of the same type. Any exception ends as a Fail response.
 */
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Case.GetCaseBalance;

/// <summary>
/// Kasa Bakiye request sınıfı
/// </summary>
public class GetCaseBalanceRequest : IRequest<Response<GetCaseBalanceResponse>>
{
    /// <summary>
    /// Sent unchanged as KasaID. Null is not rejected because the validator has no rules.
    /// </summary>
    [SwaggerSchema("Kasa ID bilgisine göre filtre verir.", Nullable = true)]
    public long? CashDeskID { get; set; }

    /// <summary>
    /// Bound as a DateTime and sent as Tarih. The yyyy-MM-dd format concerns only how clients write
    /// it, and any time part is passed along.
    /// </summary>
    [SwaggerSchema("Tarih bilgisine göre filtre verir. Format: yyyy-MM-dd", Nullable = true)]
    public DateTime? Date { get; set; }
}

/// <summary>
/// Kasa Bakiye request handler sınıfı
/// </summary>
public class GetCaseBalanceRequestHandler : IRequestHandler<GetCaseBalanceRequest, Response<GetCaseBalanceResponse>>
{
    /// <summary>
    /// Saklı yordam erişimi için veri deposu.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    /// <summary>
    /// Kullanıcı yetkilendirme servisi.
    /// </summary>
    private readonly UserPermissionService _permission;

    /// <summary>
    /// Request ve Validator sınıflarının oluşturucusu.
    /// </summary>
    /// <param name="storedProcedureRepository">Veritabanı saklı yordam deposu.</param>
    /// <param name="permission">Kullanıcı yetkilendirme servisi.</param>
    public GetCaseBalanceRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    /// <summary>
    /// Kasa Bakiye method
    /// </summary>
    /// <param name="request">GetCaseBalanceRequest</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>GetCaseBalanceResponse</returns>
    /// <exception cref="Exception">Bir hata meydana gelirse hata fırlatır.</exception>
    public async Task<Response<GetCaseBalanceResponse>> Handle(GetCaseBalanceRequest request, CancellationToken cancellationToken)
    {
        // Everything, permission checks included, runs inside this try.
        try
        {
            // Requires the module flag and the report flag, the same pair as the general status
            // report. A false flag throws ForbiddenException, which is caught below.
            if (!_permission.UserPermissions.Kasa)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.KasaRapor)
                throw new ForbiddenException();

            // Both values go in as they are, so nulls reach the procedure as null entries.
            var parameters = new Dictionary<string, object>
            {
                {"KasaID",request.CashDeskID},
                {"Tarih",request.Date}
            };

            // Rows are read directly as CaseBalanceDto objects.
            var result = await _storedProcedureRepository.ExecuteQueryAsync<CaseBalanceDto>("p_KasaBakiyeGetir", parameters);

            // A null result, null Data or zero rows throws with a not-found message, which reaches
            // the caller as a Fail response.
            if (result == null || result.Data == null || !result.Data.Any())
                throw new CaseAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

            // Only the six listed properties are carried over to the new objects, in the
            // procedure's row order.
            var casesList = result.Data.Select(x => new CaseBalanceDto
            {
                Currency = x.Currency,
                CurrencyType = x.CurrencyType,
                Debit = x.Debit,
                Credit = x.Credit,
                Balance = x.Balance,
                OpeningBalance = x.OpeningBalance
            }).ToList();

            // Data always has at least one row here because of the empty check.
            var response = new GetCaseBalanceResponse
            {
                Data = casesList,
            };

            return Response<GetCaseBalanceResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // The caught exception's message is appended to a fixed prefix.
            return Response<GetCaseBalanceResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

/// <summary>
/// Kasa Bakiye request validator sınıfı
/// </summary>
public class GetCaseBalanceRequestValidator : AbstractValidator<GetCaseBalanceRequest>
{

}

/// <summary>
/// Kasa Bakiye response sınıfı
/// </summary>
public class GetCaseBalanceResponse
{
    ///<summary>
    ///Kasa Bakiye dto listesi
    ///</summary>
    public List<CaseBalanceDto> Data { get; set; }
}
