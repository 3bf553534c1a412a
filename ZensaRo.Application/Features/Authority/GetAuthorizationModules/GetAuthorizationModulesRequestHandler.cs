/*
 * Answers the module-list request by reflecting over UserPermissionDto and returning the names of
 * its public, writable instance bool properties, sorted by name and wrapped in a Response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using MediatR;
using System.Reflection;

namespace ZensaRo.Application.Features.Authority.GetAuthorizationModules;

public class GetAuthorizationModulesRequestHandler : IRequestHandler<GetAuthorizationModulesRequest, Response<List<string>>>
{
    public Task<Response<List<string>>> Handle(GetAuthorizationModulesRequest request, CancellationToken cancellationToken)
    {
        // GetUserAuthorizationRequestHandler.ModuleCatalog uses this same filter, so both produce
        // the same names, but only this list is sorted.
        var modules = typeof(UserPermissionDto)
            .GetProperties(BindingFlags.Instance | BindingFlags.Public)
            .Where(p => p.PropertyType == typeof(bool) && p.CanWrite)
            .Select(p => p.Name)
            .OrderBy(name => name)
            .ToList();

        return Task.FromResult(new Response<List<string>>(modules));
    }
}
