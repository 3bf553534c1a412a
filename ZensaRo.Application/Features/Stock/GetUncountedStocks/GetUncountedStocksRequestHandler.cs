/*
 * Builds a filter from the request and returns one page of rows from the stock repository's count
 * list. Handle first checks the caller's StokStokSayim flag. It then runs p_StokParametreleri for
 * the "Stok" module and folds the returned rows into a GenelParametre, whose DepoKullan value
 * becomes the filter's UseWarehouse. The repository receives the filter with the page number and
 * size, and each returned row becomes an UncountedStocksListDto next to the repository's paging
 * totals. Every exception ends as a Fail response, permission failures included.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Application.Parameters;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace ZensaRo.Application.Features.Stock.GetUncountedStocks;

public class GetUncountedStocksRequestHandler : IRequestHandler<GetUncountedStocksRequest, Response<GetUncountedStocksResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Supplies the UserPermissions flags checked at the start of Handle.
    /// </summary>
    private readonly UserPermissionService _permission;
    private readonly IStockRepository _stockRepository;
    /// <summary>
    /// Gives access to the current HttpContext, whose User claims are read right after the
    /// permission check.
    /// </summary>
    private readonly IHttpContextAccessor _contextAccessor;

    public GetUncountedStocksRequestHandler(IStoredProcedureRepository storedProcedureRepository, 
        UserPermissionService permission,
        IStockRepository stockRepository,
          IHttpContextAccessor contextAccessor)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
        _stockRepository = stockRepository;
        _contextAccessor = contextAccessor;
    }

    /// <summary>
    /// All steps run inside one try. A failure anywhere, such as a missing page value, a null
    /// HttpContext or a malformed parameter value, returns Fail with the exception message instead
    /// of throwing to the MediatR caller.
    /// </summary>
    public async Task<Response<GetUncountedStocksResponse>> Handle(GetUncountedStocksRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Permission

            // A false flag throws ForbiddenException. The catch below turns it into a Fail
            // response, so it does not escape Handle.
            if (_permission.UserPermissions.StokStokSayim == false)
                throw new ForbiddenException();

            // The null-forgiving operator only silences the compiler. With no HttpContext these
            // reads throw NullReferenceException, which also lands in the catch.
            var username = _contextAccessor.HttpContext!.User.GetUserName();
            var userId = _contextAccessor.HttpContext!.User.GetUserIdValue();
            var fullName = _contextAccessor.HttpContext!.User.GetFullName();
            var branchId = _contextAccessor.HttpContext!.User.GetBranchId();

            #endregion

            #region Parameters

            // The procedure takes a single Modul argument, and "Stok" selects the stock module's
            // parameter rows.
            var @params = new Dictionary<string, object>
            {
                { "Modul", ("Stok") },
            };

            var parameters = await _storedProcedureRepository.ExecuteQueryAsync<Models.Parameter.Entity.Parametre>(
                 "p_StokParametreleri",
                 @params
             );

            // Starts from GenelParametre's defaults, and each recognised row overwrites one field.
            // If a name appears twice, the later row wins, and names with no case are ignored.
            GenelParametre genelParametre = new GenelParametre();
            foreach (var nextParam in parameters.Data)
            {
                // A null Deger gives null here and, like an empty string, skips the row, so that
                // field keeps its default.
                string data = nextParam.Deger?.ToString();
                if (string.IsNullOrEmpty(data))
                    continue;

                // Every branch ends in continue, which moves to the next row. With no default
                // branch, unmatched names simply fall out of the switch.
                switch (nextParam.ParametreAdi)
                {
                    // This name is matched but sets nothing.
                    case ("StokKodu_Barkod_AynıYap"):
                        continue;

                    case ("OndalikFiyat"):
                        // Prefixes the value with N to form a .NET numeric format string. For
                        // example, a value of 2 gives "N2", meaning two decimal places with group
                        // separators.
                        genelParametre.Ondalik = "N" + data;
                        continue;

                    case ("StokKodunuOtomatikVer"):
                        // Convert.ToChar accepts only a one-character string. A longer value such
                        // as "EH" throws FormatException and fails the whole request through the
                        // catch.
                        genelParametre.StokKodunuOtomatikVer = Convert.ToChar(data);
                        continue;

                    case ("Varsayilan_EksiBakiyedeDurdur"):
                        // Flags like this are true only when the single character is 'E'. Any
                        // other character, including lowercase 'e', gives false.
                        genelParametre.Varsayilan_EksiBakiyedeDurdur = Convert.ToChar(data) == 'E';
                        continue;

                    case ("Varsayilan_EksiBakiyeUyarisi"):
                        genelParametre.Varsayilan_EksiBakiyeUyarisi = Convert.ToChar(data) == 'E';
                        continue;

                    case ("Varsayilan_LimitAsimindaDurdur"):
                        genelParametre.Varsayilan_LimitAsimindaDurdur = Convert.ToChar(data) == 'E';
                        continue;

                    case ("Varsayilan_LimitAsimindaUyar"):
                        genelParametre.Varsayilan_LimitAsimindaUyar = Convert.ToChar(data) == 'E';
                        continue;

                    case ("VarsayilanOlcuBirimi"):
                        genelParametre.Varsayilan_OlcuBirimi = data;
                        continue;

                    case ("BarkoduOtomatikVer"):
                        genelParametre.BarkodKodunuOtomatikVer = Convert.ToChar(data) == 'E';
                        continue;

                    case ("SeriTakibi"):
                        genelParametre.SeriTakibi = Convert.ToChar(data) == 'E';
                        continue;

                    case ("VarsayilanKdvOrani"):
                        genelParametre.VarsayilanKdvOrani = data;
                        continue;

                    case ("DepoKullan"):
                        // This is the only gathered value the filter below reads, as UseWarehouse.
                        genelParametre.DepoKullan = Convert.ToChar(data) == 'E';
                        continue;
                }
            }

            #endregion

            // The date range, the six group filters and WarehouseID pass through from the request
            // unchanged.
            var infoModel = new ResetUncountedStocksFilter
            {
                EndDate = request.EndDate,
                StartDate = request.StartDate,
                UseWarehouse = genelParametre.DepoKullan,
                Group1 = request.Group1,
                Group2 = request.Group2,
                Group3 = request.Group3,
                Group4 = request.Group4,
                Group5 = request.Group5,
                Group6 = request.Group6,
                WarehouseID = request.WarehouseID
            };
            // PageNumber!.Value and PageSize!.Value throw InvalidOperationException when the
            // request leaves either null, and the catch turns that into Fail. The repository
            // receives the page settings and returns the totals copied below.
            var countList = await _stockRepository
                .GetWarehouseBasedCountList(infoModel, request.PageNumber!.Value, request.PageSize!.Value);
            var response = Response<GetUncountedStocksResponse>.SuccessResult(
                new GetUncountedStocksResponse
                {
                    Data = countList.SayilmayanStoklarListesi.Select(x => new UncountedStocksListDto
                    {
                        StockId = x.StokID,
                        StockName = x.StokIsim,
                        UnitOfMeasure = x.OlcuBirimi,
                        Balance= x.Bakiye,
                    }).ToList(),
                    TotalCount = countList.TotalCount,
                    PageNumber = countList.PageNumber,
                    PageSize = countList.PageSize,
                    TotalPages = countList.TotalPages
                });
            return response;
        }
        catch (Exception ex)
        {
            // The fixed prefix is followed by ex.Message, so a permission failure and a repository
            // error both arrive as Fail and differ only in that text.
            return Response<GetUncountedStocksResponse>.Fail(
                new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
        }
    }
}
