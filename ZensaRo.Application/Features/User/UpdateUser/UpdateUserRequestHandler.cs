/*
 * Updates an existing Kullanici from an UpdateUserRequest. It loads the row, rejects a username
 * already held by another user, copies the request fields onto the tracked entity and saves. The
 * two failure cases throw UserNotFoundException or UserAlreadyExistsException before anything is
 * written.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.User.UpdateUser;

public class UpdateUserRequestHandler : IRequestHandler<UpdateUserRequest, Response<UpdateUserResponse>>
{
    private readonly FlapDbContext _dbContext;

    public UpdateUserRequestHandler(FlapDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<Response<UpdateUserResponse>> Handle(UpdateUserRequest request, CancellationToken cancellationToken)
    {
        Kullanici? user = await _dbContext.Kullanici
            .FirstOrDefaultAsync(k => k.ID == request.Id, cancellationToken);

        if (user is null)
        {
            throw new UserNotFoundException("Kullanıcı bulunamadı.");
        }

        // Excluding the user's own ID lets a user keep their current username: user 5 resubmitting
        // its own name finds no conflict.
        var kullaniciAdiExists = await _dbContext.Kullanici
            .AnyAsync(k => k.KullaniciAdi == request.KullaniciAdi && k.ID != request.Id, cancellationToken);

        if (kullaniciAdiExists)
        {
            throw new UserAlreadyExistsException("Kullanıcı adı daha önce kaydedilmiş.");
        }

        user.Adi = request.Adi;
        user.Soyadi = request.Soyadi;
        user.KullaniciAdi = request.KullaniciAdi;
        // Nullable text fields are assigned exactly as sent, so a null Departman or EMail clears
        // the stored value.
        user.Departman = request.Departman;
        user.CepTelefonu = request.CepTelefonu;
        user.EMail = request.EMail;
        user.Aciklama = request.Aciklama;
        user.DahiliNo = request.DahiliNo;
        user.SirketKodu = request.SirketKodu;
        user.Aktif = request.Aktif ?? user.Aktif;

        // Null or empty Parola keeps the old password. Null Resim keeps the stored photo, but an
        // empty array replaces it.
        if (!string.IsNullOrEmpty(request.Parola))
        {
            user.Parola = request.Parola;
        }

        if (request.Resim is not null)
        {
            user.Resim = request.Resim;
        }

        await _dbContext.SaveChangesAsync(cancellationToken);

        return new Response<UpdateUserResponse>(new UpdateUserResponse { Updated = true });
    }
}
