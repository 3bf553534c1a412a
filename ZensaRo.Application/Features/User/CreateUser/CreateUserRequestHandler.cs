/*
 * Adds a user row through EF Core after checking that the username is not already taken, and
 * returns the new row's ID. A taken username raises UserAlreadyExistsException instead of
 * returning a failure response, so the caller sees an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.User.CreateUser;

public class CreateUserRequestHandler : IRequestHandler<CreateUserRequest, Response<CreateUserResponse>>
{
    private readonly FlapDbContext _dbContext;

    public CreateUserRequestHandler(FlapDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<Response<CreateUserResponse>> Handle(CreateUserRequest request, CancellationToken cancellationToken)
    {
        // AnyAsync only checks whether a match exists, without loading any row.
        var existingUser = await _dbContext.Kullanici
            .AnyAsync(k => k.KullaniciAdi == request.KullaniciAdi, cancellationToken);

        if (existingUser)
            throw new UserAlreadyExistsException("Kullanıcı adı daha önce kaydedilmiş.");

        var user = new Kullanici
        {
            Adi = request.Adi,
            Soyadi = request.Soyadi,
            KullaniciAdi = request.KullaniciAdi,
            Parola = request.Parola,
            Departman = request.Departman,
            CepTelefonu = request.CepTelefonu,
            EMail = request.EMail,
            Aciklama = request.Aciklama,
            DahiliNo = request.DahiliNo,
            SirketKodu = request.SirketKodu,
            Aktif = request.Aktif ?? true,
            KayitTarihi = DateTime.Now,
            Resim = request.Resim
        };

        _dbContext.Kullanici.Add(user);
        await _dbContext.SaveChangesAsync(cancellationToken);

        // The ID is read after SaveChangesAsync, so a key that the database generates on insert is
        // already on the entity.
        return new Response<CreateUserResponse>(new CreateUserResponse { Id = user.ID });
    }
}
