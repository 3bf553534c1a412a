/*
 * Builds a full permission map for one user, company and branch: it loads matching Yetkilendirme
 * rows through FlapDbContext, collapses them per module, then walks every writable bool property
 * of UserPermissionDto and records whether that module is granted. The map holds every catalog
 * module, so callers can read any catalog name without checking for a missing key; modules stored
 * in the database but absent from the catalog are dropped.
 */
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Reflection;

namespace ZensaRo.Application.Features.Authority.GetUserAuthorization;

public class GetUserAuthorizationRequestHandler : IRequestHandler<GetUserAuthorizationRequest, Response<GetUserAuthorizationResponse>>
{
    private readonly FlapDbContext _context;

    public GetUserAuthorizationRequestHandler(FlapDbContext dbContext)
    {
        _context = dbContext;
    }

    public async Task<Response<GetUserAuthorizationResponse>> Handle(GetUserAuthorizationRequest request, CancellationToken cancellationToken)
    {
        // DB'den kullanıcıya ait yetkileri getir.
        var items = await _context.Yetkilendirme
            .Where(y => y.Kullanici == request.User &&
                        y.Sirket == request.Company &&
                        y.SubeKodu == request.Branch)
            .Select(y => new { y.Modul, y.Yetki })
            .ToListAsync(cancellationToken);

        // Aynı Modul için birden fazla kayıt varsa en son geleni baz al.
        var grantedDict = items
            .GroupBy(s => s.Modul, StringComparer.OrdinalIgnoreCase)
            .ToDictionary(g => g.Key, g => g.Last().Yetki, StringComparer.OrdinalIgnoreCase);

        // Tam katalog: UserPermissionDto’daki tüm modüller; eksikler false ile dolsun.
        var permissionsResult = new Dictionary<string, bool>();
        // Keys come from the catalog, not the database; lookup in grantedDict ignores case, but
        // the stored key keeps the property's own spelling.
        foreach (var name in ModuleCatalog())
        {
            // Example: rows ("a", false) then ("A", true) fall into one group, Last yields true,
            // so a property named A reads true; a module with no row reads false.
            permissionsResult[name] = grantedDict.TryGetValue(name, out var granted) && granted;
        }

        // Echoes the request's user, company and branch beside the map.
        var response = new GetUserAuthorizationResponse
        {
            User = request.User,
            Company = request.Company,
            Branch = request.Branch,
            Permissions = permissionsResult
        };

        return new Response<GetUserAuthorizationResponse>(response);
    }

    // UserPermissionDto’daki yazılabilir bool property’lerin listesi.
    private static IEnumerable<string> ModuleCatalog()
    {
        // Names come in reflection order, unsorted; the module-list handler applies the same
        // filter and then sorts.
        return typeof(UserPermissionDto)
            .GetProperties(BindingFlags.Instance | BindingFlags.Public)
            .Where(p => p.PropertyType == typeof(bool) && p.CanWrite)
            .Select(p => p.Name);
    }
}
