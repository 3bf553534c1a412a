/*
 * Runs the p_fat_Kullanicilar stored procedure with no parameters through the repository. It maps
 * each returned KayitliKullaniciFat row to a RegisteredUserFatDto and wraps the list in a success
 * Response. Any exception becomes a failed Response rather than propagating to the caller.
 */
using ZensaRo.Domain.Entities.Settings;
using MediatR;
using System.Linq;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models.User.Entity;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.User.GetRegisteredUser;

public class GetRegisteredUserFatRequestHandler : IRequestHandler<GetRegisteredUserFatRequest, Response<GetRegisteredUserFatResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;

    public GetRegisteredUserFatRequestHandler(IStoredProcedureRepository storedProcedureRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<GetRegisteredUserFatResponse>> Handle(GetRegisteredUserFatRequest request, CancellationToken cancellationToken)
    {
        try
        {
            var spResult = await _storedProcedureRepository.ExecuteQueryAsync<KayitliKullaniciFat>(
                "p_fat_Kullanicilar", null);

            // Only Isim and KullaniciAdi are carried over. An empty result gives an empty list,
            // which is still reported as success.
            var data = spResult.Data.Select(x => new RegisteredUserFatDto
            {
                Name = x.Isim,
                Username = x.KullaniciAdi
            }).ToList();

            return Response<GetRegisteredUserFatResponse>.SuccessResult(new GetRegisteredUserFatResponse
            {
                Data = data
            });
        }
        catch (Exception ex)
        {
            // Catches failures from the call or the mapping and returns a single error message
            // with the exception text appended, so callers get Fail instead of an exception.
            return Response<GetRegisteredUserFatResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
