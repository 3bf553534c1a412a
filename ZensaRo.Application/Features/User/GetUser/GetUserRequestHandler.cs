/*
 * Loads one Kullanici row by ID from FlapDbContext and copies its fields into a UserDetailDto,
 * which is returned inside a Response. A missing row is not reported through the Response. It
 * throws UserNotFoundException instead, so whoever sends the request must handle that exception.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.User.Dtos;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.User.GetUser;

public class GetUserRequestHandler : IRequestHandler<GetUserRequest, Response<UserDetailDto>>
{
    private readonly FlapDbContext _dbContext;

    public GetUserRequestHandler(FlapDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<Response<UserDetailDto>> Handle(GetUserRequest request, CancellationToken cancellationToken)
    {
        // FirstOrDefaultAsync returns null when no row matches, for example Id 999 when no such
        // user exists.
        Kullanici? user = await _dbContext.Kullanici
            .FirstOrDefaultAsync(k => k.ID == request.Id, cancellationToken);

        if (user is null)
        {
            throw new UserNotFoundException("Kullanıcı bulunamadı.");
        }

        // Entity columns map one to one onto the DTO properties, including the Resim photo bytes.
        var result = new UserDetailDto
        {
            Id = user.ID,
            Name = user.Adi,
            Surname = user.Soyadi,
            Username = user.KullaniciAdi,
            Department = user.Departman,
            Phone = user.CepTelefonu,
            Email = user.EMail,
            Description = user.Aciklama,
            Extension = user.DahiliNo,
            CompanyCode = user.SirketKodu,
            IsActive = user.Aktif,
            RegisteredAt = user.KayitTarihi,
            Photo = user.Resim
        };

        return new Response<UserDetailDto>(result);
    }
}
