/*
 * Creates a group code in two stored procedure calls. First it runs p_GrupKodlariKontrol with the
 * type and code, and stops with a duplicate error when the first returned value is above zero.
 * Only after that does it run p_GrupKodlariKaydet and return the new ID from its scalar result.
 * The saving user's name is read from the current HTTP user's claims. Every exception, including
 * the duplicate one, is returned as a failed response with a fixed prefix and the exception text.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Application.Models.General.Entity;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.General.CreateGroupCodes;

public class CreateGroupCodesRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor)
        : IRequestHandler<CreateGroupCodesRequest, Response<CreateGroupCodesResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor = contextAccessor;
    public async Task<Response<CreateGroupCodesResponse>> Handle(CreateGroupCodesRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Reading claims through HttpContext needs an active request. A null HttpContext
            // throws here and ends in the catch as a failure.
            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _UserId = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _FullName = _contextAccessor.HttpContext.User.GetFullName();
            var _BranchId = _contextAccessor.HttpContext.User.GetBranchId();
                       
            // Id is always -1 for the check, and Tur together with GrupKod forms the key that is
            // looked up.
            var parameters = new Dictionary<string, object>
            {
                { "Id", -1},
                { "Tur", request.Type},
                { "GrupKod", request.GroupCode},
            };
            var result = await _storedProcedureRepository.ExecuteQueryAsync<int>("p_GrupKodlariKontrol", parameters);

            // This stays 0 when the check call reports failure, and in that case the save still
            // runs.
            int existingCount = 0;
            if (result.IsSuccess)
                existingCount = result.Data.FirstOrDefault();
   
            // Example: the check returns 1 for an existing code, so 1 > 0 holds, and the throw
            // below is caught by this method's own catch.
            if (existingCount > 0)
            {
                throw new GroupCodeAlreadyExistException("Göndermiş olduğunuz filtrelere göre kayıt bulunmaktadır.");
            }
            // KayitYapanKullanici takes the claim user name, so the recorded creator is always the
            // caller.
            var parameters1 = new Dictionary<string, object>
            {
                { "ID", request.ID},
                { "Tur", request.Type},
                { "GrupKod", request.GroupCode},
                { "GrupIsim", request.GroupName},
                { "KayitYapanKullanici", _UserName}
            };
            var result1 = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_GrupKodlariKaydet", parameters1);
            if (result1.IsSuccess)
            {

                // The decimal scalar is converted to int. An empty Data yields 0 here, and a value
                // beyond int range throws OverflowException into the catch.
                int _GrupKodID = System.Convert.ToInt32(result1.Data.FirstOrDefault());
                var response = new CreateGroupCodesResponse
                {
                    GroupID =_GrupKodID
                };
                return Response<CreateGroupCodesResponse>.SuccessResult(response);
            }
            else
            {
                return Response<CreateGroupCodesResponse>.Fail([result1.ErrorMessage]);
            }
        }
        catch (Exception ex)
        {
            return Response<CreateGroupCodesResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
