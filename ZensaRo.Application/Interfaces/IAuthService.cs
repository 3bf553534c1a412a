/*
 * Contract for reading permissions: for a company user, for the admin, from the licence, and the
 * role names the licence grants.
 */
using ZensaRo.Application.Models.Authority.Dtos;

namespace ZensaRo.Application.Interfaces;

public interface IAuthService
{
    Task<UserPermissionDto> GetUserPermissions(string companyName, string userName);
    Task<UserPermissionDto> GetAdminPermissions();
    Task<LicensePermission> GetLicensePermissions();
    Task<List<string>> GetRolesByLicensePermissions();
}
