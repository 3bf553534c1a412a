/*
 * Reads every Kullanici row except the one whose username is admin, sorts the rows and projects
 * each one into a UserListItemDto. The list is returned in a Response. The request carries no data
 * and is not read.
 */
using MediatR;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Persistence;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Application.Features.User.Dtos;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.User.GetUserList;

public class GetUserListRequestHandler : IRequestHandler<GetUserListRequest, Response<List<UserListItemDto>>>
{
    private readonly FlapDbContext _dbContext;

    public GetUserListRequestHandler(FlapDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public async Task<Response<List<UserListItemDto>>> Handle(GetUserListRequest request, CancellationToken cancellationToken)
    {
        // The Select is translated into the query, so only the listed columns are read. Rows are
        // sorted by Adi, then Soyadi, then KullaniciAdi, so two users named Ali are ordered by
        // surname. No matching rows gives an empty list.
        var users = await _dbContext.Kullanici
            .Where(k => k.KullaniciAdi != "admin")
            .OrderBy(k => k.Adi)
            .ThenBy(k => k.Soyadi)
            .ThenBy(k => k.KullaniciAdi)
            .Select(k => new UserListItemDto
            {
                Id = k.ID,
                Name = k.Adi,
                Surname = k.Soyadi,
                Username = k.KullaniciAdi,
                Department = k.Departman,
                Phone = k.CepTelefonu,
                Email = k.EMail,
                IsActive = k.Aktif
            })
            .ToListAsync(cancellationToken);

        return new Response<List<UserListItemDto>>(users);
    }
}
