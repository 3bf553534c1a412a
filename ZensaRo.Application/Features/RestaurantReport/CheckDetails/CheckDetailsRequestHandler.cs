/*
 * Lists one check's line items: selects RestaurantAdisyonKalem rows that match both MasaID and
 * AdisyonNo, oldest first, and wraps them in a success response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;

namespace ZensaRo.Application.Features.RestaurantReport.CheckDetails;

public class CheckDetailsRequestHandler(AppDbContext db) : IRequestHandler<CheckDetailsRequest, Response<CheckDetailsResponse>>
{
    public async Task<Response<CheckDetailsResponse>> Handle(CheckDetailsRequest request, CancellationToken cancellationToken)
    {
        // Both keys must match exactly, and deleted lines are not filtered out; their Silindi flag
        // tells them apart. With no matching rows the response is still a success with an empty
        // list.
        var result = await db.RestaurantAdisyonKalem
            .Where(k => k.MasaID == request.MasaID && k.AdisyonNo == request.AdisyonNo)
            .OrderBy(k => k.KayitTarihi)
            .Select(k => new CheckDetailsItemDto
            {
                StokKod = k.StokKod,
                StokIsim = k.StokIsim,
                Miktar = k.Miktar,
                Fiyat = k.Fiyat,
                Tutar = k.Tutar,
                Indirim = k.Indirim,
                Silindi = k.Silindi,
                KayitYapanKullanici = k.KayitYapanKullanici,
                KayitTarihi = k.KayitTarihi,
                DuzenlemeYapanKullanici = k.DuzenlemeYapanKullanici,
                DuzenlemeTarihi = k.DuzenlemeTarihi,
                Aciklama = k.Aciklama
            })
            .ToListAsync(cancellationToken);

        var response = new CheckDetailsResponse { Data = result };
        return Response<CheckDetailsResponse>.SuccessResult(response);
    }
}
