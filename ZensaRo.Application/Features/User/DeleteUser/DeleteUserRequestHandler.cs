/*
 * Deletes a user together with its Yetkilendirme rows, which are linked by username rather than by
 * ID, in one SaveChangesAsync call. An unknown ID raises UserNotFoundException instead of
 * returning a failure response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.User.DeleteUser;

public class DeleteUserRequestHandler : IRequestHandler<DeleteUserRequest, Response<DeleteUserResponse>>
{
    private readonly FlapDbContext _dbContext;

    public DeleteUserRequestHandler(FlapDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<Response<DeleteUserResponse>> Handle(DeleteUserRequest request, CancellationToken cancellationToken)
    {
        var user = await _dbContext.Kullanici
            .FirstOrDefaultAsync(k => k.ID == request.Id, cancellationToken);

        if (user == null)
            throw new UserNotFoundException("Kullanıcı bulunamadı.");

        // Önce bağlı yetkilendirmeleri sil (kullanıcı adına göre)
        var permissions = _dbContext.Yetkilendirme
            .Where(y => y.Kullanici == user.KullaniciAdi);

        // RemoveRange enumerates the query and marks each matching row for deletion. Nothing is
        // written until SaveChangesAsync, so both removals are saved together.
        _dbContext.Yetkilendirme.RemoveRange(permissions);

        // Sonra kullanıcıyı sil
        _dbContext.Kullanici.Remove(user);
        await _dbContext.SaveChangesAsync(cancellationToken);

        return new Response<DeleteUserResponse>(new DeleteUserResponse { Deleted = true });
    }
}
