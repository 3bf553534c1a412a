/*
 * Carries the fields for a new user record; every field is nullable, so the validator and the
 * handler decide which ones are required.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.User.CreateUser;

public record CreateUserRequest(
    string? Adi,
    string? Soyadi,
    string? KullaniciAdi,
    string? Parola,
    string? Departman,
    string? CepTelefonu,
    string? EMail,
    string? Aciklama,
    string? DahiliNo,
    string? SirketKodu,
    bool? Aktif,
    byte[]? Resim
    ): IRequest<Response<CreateUserResponse>>;
