/*
 * Carries the editable user record. Null Parola, Aktif or Resim, or an empty Parola, leaves the
 * stored value unchanged.
 */
using MediatR;
using ZensaRo.Application.Models;

namespace ZensaRo.Application.Features.User.UpdateUser;

public record UpdateUserRequest(
    int Id,
    string Adi,
    string Soyadi,
    string KullaniciAdi,
    string? Parola,
    string? Departman,
    string? CepTelefonu,
    string? EMail,
    string? Aciklama,
    string? DahiliNo,
    string? SirketKodu,
    bool? Aktif,
    byte[]? Resim) : IRequest<Response<UpdateUserResponse>>;
