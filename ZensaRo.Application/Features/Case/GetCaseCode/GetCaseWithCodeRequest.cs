/*
 * Answers whether a cash desk code is already registered. After the same three desk-definition
 * permission checks, the handler sends the id and code to p_KasaGetirKod and reads integers back.
 * Registered is set to true only when the first integer is above zero. Errors are returned as a
 * Fail response instead of being thrown.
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
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Case.GetCaseCode;

/// <summary>
/// kasa numarası ile kasanın kayıtlı olup olmadığını kontrol isteği
/// </summary>
public class GetCaseWithCodeRequest : IRequest<Response<GetCaseWithCodeResponse>>
{
    /// <summary>
    /// Defaults to 0 and is sent unchanged alongside the code.
    /// </summary>
    [SwaggerSchema("ID ya göre filtre verir.. Varsayılan: 0", Nullable = true)]
    public long? ID { get; set; } = 0;
    
    /// <summary>
    /// Not nullable by type, but the validator has no rules, so a missing code is sent as null.
    /// </summary>
    [SwaggerSchema("KasaKod ya göre filtre verir.", Nullable = true)]
    public string CaseCode { get; set; }
}


/// <summary>
/// kasa numarası ile kasanın kayıtlı olup olmadığını kontrol isteği handler sınıfı
/// </summary>
public class GetCaseWithCodeRequestHandler : IRequestHandler<GetCaseWithCodeRequest, Response<GetCaseWithCodeResponse>>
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
    public GetCaseWithCodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
    }

    /// <summary>
    /// kasa numarası ile kasanın kayıtlı olup olmadığını kontrol metodu
    /// </summary>
    /// <param name="request">GetCaseWithCodeRequest</param>
    /// <param name="cancellationToken">CancellationToken</param>
    /// <returns>GetCaseWithCodeResponse</returns>
    /// <exception cref="Exception">Bir hata meydana gelirse hata fırlatır.</exception>
    public async Task<Response<GetCaseWithCodeResponse>> Handle(GetCaseWithCodeRequest request, CancellationToken cancellationToken)
    {
        // Permission denials thrown inside this try end as Fail responses.
        try
        {
            // Module, desk-definition and view flags are all required. The first false one throws
            // ForbiddenException.
            if (!_permission.UserPermissions.Kasa)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.KasaTanimlama)
                throw new ForbiddenException();

            if (!_permission.UserPermissions.KasaTanimlamaGor)
                throw new ForbiddenException();


            var parameters = new Dictionary<string, object>
            {
                {"ID",request.ID},
                {"KasaKod",request.CaseCode}
            };
            // The result is read as a list of int, and only its first value is looked at.
            var result = await _storedProcedureRepository.ExecuteQueryAsync<int>("p_KasaGetirKod", parameters);

            // A first value of 2 gives true. A value of 0, a negative value, an empty list, null
            // Data or a null result give false. On success Registered is never left null.
            var response = new GetCaseWithCodeResponse
            {
                Registered = result != null && result.Data != null && result.Data.Any() && result.Data.FirstOrDefault() > 0
            };

            return Response<GetCaseWithCodeResponse>.SuccessResult(response);
        }
        catch (Exception ex)
        {
            // The caught exception's message follows a fixed prefix.
            return Response<GetCaseWithCodeResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }
    }
}

/// <summary>
/// kasa numarası ile kasanın kayıtlı olup olmadığını kontrol isteği validation sınıfı
/// </summary>
public class GetCaseWithCodeRequestValidator : AbstractValidator<GetCaseWithCodeRequest>
{
}

/// <summary>
/// kasa numarası ile kasanın kayıtlı olup olmadığını kontrol isteği response sınıfı
/// </summary>
public class GetCaseWithCodeResponse
{
    /// <summary>
    /// kasa numarasına göre kasanın kayıtlı olup olmadığını kontrol isteği response
    /// true olursa kayıtlı, false olursa kayıtlı değil.
    /// </summary>
    public bool? Registered { get; set; }
}
