/*
 * Reads all registered users from the parameterless p_Kullanicilar stored procedure and returns
 * only each user's display name and username. Any exception, from the query or from the mapping,
 * is caught and returned as a failure response with the exception message appended to a fixed
 * prefix.
 */
using ZensaRo.Application.Models.User.Dtos;
using ZensaRo.Application.Models.User.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Persistence;
using MediatR;

namespace ZensaRo.Application.Features.User.GetRegisteredUser;

public class GetRegisteredUserRequestHandler : IRequestHandler<GetRegisteredUserRequest, Models.Response<GetRegisteredUserResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedure;

    public GetRegisteredUserRequestHandler(
        IStoredProcedureRepository storedProcedureRepository,
        UserPermissionService permission)
    {
        _storedProcedure = storedProcedureRepository;
    }

    public async Task<Models.Response<GetRegisteredUserResponse>> Handle(GetRegisteredUserRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // StoredProcedure'den veriyi çekiyoruz
            var result = await _storedProcedure.ExecuteQueryAsync<KayitliKullanici>("p_Kullanicilar",null);
            // Only Isim and KullaniciAdi are copied. An empty result gives a success response with
            // an empty list, while a null Data throws inside Select and lands in the catch.
            var data = result.Data.Select(x => new RegisteredUserDto()
            {
                Name = x.Isim,
                Username = x.KullaniciAdi
            }).ToList();
            return Models.Response<GetRegisteredUserResponse>.SuccessResult(new GetRegisteredUserResponse()
            {
                Data = data
            });;
        }
        catch (Exception ex)
        {
            return Models.Response<GetRegisteredUserResponse>.Fail(["Beklenmedik bir hata oluştu: " + ex.Message]);
        }
    }
}
