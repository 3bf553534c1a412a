/*
 * Holds one user's permissions in memory, starting empty and replaced wholesale by
 * SetUserPermissionDto.
 */
using ZensaRo.Application.Interfaces;
using ZensaRo.Application.Models.Authority.Dtos;

namespace ZensaRo.Application.Services;

public class UserPermissionService
{
	public UserPermissionDto UserPermissions { get; protected set; } = new UserPermissionDto();

	public void SetUserPermissionDto(UserPermissionDto userPermissionDto)
	{
		UserPermissions = userPermissionDto;
	}
}
