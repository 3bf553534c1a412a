/*
 * Builds a login token from user and company values. The token is nullable but the expiry is not,
 * so callers check the token before using it.
 */
namespace ZensaRo.Application.Interfaces;

// Not: Token üretiminde Domain.User nesnesini kullanmak yerine,
// Application katmanı Domain.User'a bağımlı olmadan primitive değerler alan arayüz kullanıyoruz.
public interface ITokenGenerator
{
    Task<(string? token, DateTime expiryDate)> Generate(string userId, string email, string fullName, string companyName, string userName, string branchId, string companyCode);
}
