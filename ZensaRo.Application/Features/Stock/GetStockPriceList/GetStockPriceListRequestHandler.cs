/*
 * Builds a filtered, sorted price list. A validated ORDER BY fragment and the request filters are
 * passed to p_StokFiyatListesi, and every returned row is mapped to StockPriceListDto. A second
 * call of the same procedure with the same filters and every row on one page, grouped by stock id,
 * supplies TotalCount and TotalPages. Only
 * StokStokFiyatListesi is checked. An empty result throws the no-records exception, and every
 * exception, that one included, becomes a failed Response with its message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Stock.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Data.SqlClient;
using System.Text.RegularExpressions;

namespace ZensaRo.Application.Features.Stock.GetStockPriceList;

public class GetStockPriceListRequestHandler : IRequestHandler<GetStockPriceListRequest, Response<GetStockPriceListResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly UserPermissionService _permission;
    /// <summary>
    /// Not read: the paging totals come from a second call of p_StokFiyatListesi.
    /// </summary>
    private readonly IStockRepository _stockRepository;
    public GetStockPriceListRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _permission = permission;
        _stockRepository = stockRepository;
    }
    public async Task<Response<GetStockPriceListResponse>> Handle(GetStockPriceListRequest request, CancellationToken cancellationToken)
    {
        try
        {
            if (!_permission.UserPermissions.StokStokFiyatListesi)
            {
                throw new ForbiddenException();
            }
            // Stays empty unless a valid sort column is given. The procedure then receives an
            // empty @SiralamaMetni.
            string siraliBy = "";
            // The pattern admits only letters, digits, underscores and dots, starting with a
            // letter or underscore. "StokKod" and "s.Fiyat" pass. "Fiyat DESC" fails because of
            // the space, and so does "1Kod".
            if (!string.IsNullOrEmpty(request.SortColumn) && Regex.IsMatch(request.SortColumn, @"^[A-Za-z_][A-Za-z0-9_.]*$"))
            {
                string direction = string.Equals(request.isAscDsc?.Trim(), "ASC", StringComparison.OrdinalIgnoreCase) ? "ASC" : "DESC";
                siraliBy = " Order By ";
                // For SortColumn "StokKod" and isAscDsc " asc ", the text becomes " Order By
                // StokKod ASC", with the double space left in.
                siraliBy += $" {request.SortColumn} {direction}";
            }
            // Null text filters become DBNull.Value so the procedure sees SQL NULL. PageNumber and
            // PageSize get no such fallback and go in as their boxed nullable values.
            var parameters = new Dictionary<string, object>
            {
                { "@Sayfa", request.PageNumber},
                { "@Durum", request.Status ?? (object)DBNull.Value },
                { "@Sube", request.Branch ?? (object)DBNull.Value },
                { "@Kod", request.StockCode ?? (object)DBNull.Value },
                { "@Isim", request.StockName ?? (object)DBNull.Value },
                { "@Barkod", request.Barcode ?? (object)DBNull.Value },
                { "@UreticiKodu", request.ProducerCode ?? (object)DBNull.Value },
                { "@GrupKodu1", request.GroupCode1 ?? (object)DBNull.Value },
                { "@GrupKodu2", request.GroupCode2 ?? (object)DBNull.Value },
                { "@GrupKodu3", request.GroupCode3 ?? (object)DBNull.Value },
                { "@GrupKodu4", request.GroupCode4 ?? (object)DBNull.Value },
                { "@GrupKodu5", request.GroupCode5 ?? (object)DBNull.Value },
                { "@GrupKodu6", request.GroupCode6 ?? (object)DBNull.Value },
                { "@KilitliOlanlar", request.LockedItems ?? (object)DBNull.Value },
                { "@Gorunum", request.PageSize},
                { "@SiralamaMetni", siraliBy ?? "" },
                { "@Kosul", request.Condition }
            };
            var stockPricesList = await _storedProcedureRepository.ExecuteQueryAsync<StokFiyatListesi>("p_StokFiyatListesi", parameters);

            // Checked left to right, so Data is touched only when the result exists. Zero rows
            // count as failure, not as an empty page.
            if (stockPricesList == null || stockPricesList.Data == null || !stockPricesList.Data.Any())
            {
                throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }
            // Maps the general sale and purchase prices 1 to 4 and the sale and purchase prices 1
            // to 4, plus NewPrice and ProfitMargin.
            var dtoList = stockPricesList.Data
            .Select(stock => new Models.Stock.Dtos.StockPriceListDto
            {
                Sequence = stock.Sira,
                StockID = stock.StokID,
                StockCode = stock.StokKod,
                StockName = stock.StokIsim,
                GeneralSale1 = stock.GSatis1,
                GeneralSale2 = stock.GSatis2,
                GeneralSale3 = stock.GSatis3,
                GeneralSale4 = stock.GSatis4,
                GeneralPurchase1 = stock.GAlis1,
                GeneralPurchase2 = stock.GAlis2,
                GeneralPurchase3 = stock.GAlis3,
                GeneralPurchase4 = stock.GAlis4,
                Sale1 = stock.Satis1,
                Sale2 = stock.Satis2,
                Sale3 = stock.Satis3,
                Sale4 = stock.Satis4,
                Purchase1 = stock.Alis1,
                Purchase2 = stock.Alis2,
                Purchase3 = stock.Alis3,
                Purchase4 = stock.Alis4,
                NewPrice = stock.YeniFiyat,
                ProfitMargin = stock.KarMarji
            }).ToList();
            // The same procedure with the same filters and every row on one page, so the count
            // covers the filtered set. Grouping by StokID makes each group one stock item for
            // counting. A failed count fails the response.
            var data = await _storedProcedureRepository.ExecuteQueryAsync<StokFiyatListesi>("p_StokFiyatListesi", new Dictionary<string, object>(parameters) { ["@Sayfa"] = 0, ["@Gorunum"] = int.MaxValue });
            if (!data.IsSuccess) { throw new Exception(data.ErrorMessage); }
            var resultData = data.Data.GroupBy(x => x.StokID).ToList();

            // These fallbacks apply only to null. With the request defaults, pageNumber is 0 and
            // pageSize 10.
            int pageNumber = request.PageNumber ?? 1;
            int pageSize = request.PageSize ?? 10;
            // Counts distinct StokID groups from the unpaged call, not the rows in dtoList.
            int totalCount = resultData.Count;
            // 25 groups with pageSize 10 gives 25 / 10 = 2.5, ceiling 3. With 0 groups the Max
            // keeps TotalPages at 1.
            int totalPages = Math.Max(1, (int)Math.Ceiling((double)totalCount / pageSize));

            // List'e çevir
            var pagedData = dtoList.ToList();
            // Data is the procedure's row list as returned, with no Skip or Take here. Any page
            // cut comes from @Sayfa and @Gorunum.
            var response = new GetStockPriceListResponse
            {
                Data = pagedData,
                TotalPages = totalPages,
                TotalCount = totalCount,
                PageNumber = pageNumber,
                PageSize = pageSize
            };

            return Response<GetStockPriceListResponse>.SuccessResult(response);

        }
        catch (Exception ex)
        {
            // The failed Response carries only the prefixed message, with no paging figures.
            return Response<GetStockPriceListResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
