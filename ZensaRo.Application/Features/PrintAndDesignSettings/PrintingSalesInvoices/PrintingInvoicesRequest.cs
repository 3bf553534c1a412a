using ZensaRo.Application.Enums;
using ZensaRo.Application.Models;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.PrintingSalesInvoices;

public class PrintingInvoicesRequest : IRequest<Response<PrintingInvoicesResponse>>
{
    /// <summary>
    /// InvoiceID Listesine göre filtre verir.
    /// </summary>
    [SwaggerSchema("InvoiceID Listesine göre filtre verir.", Nullable = true)]
    public int? InvoiceIds { get; set; }

    /// <summary>
    /// fatTru ( SatisFaturasi, AlisFaturasi, SatisIrsaliyesi, AlisIrsaliyesi, AlinanSiparis, VerilenSiparis, Fatura, Irsaliye, Siparis,
    /// Talep, Teklif, TalepTeklifListesi, AmbarGiris, AmbarCikis, AmbarGirisCikis, DepoTransferi, Masraf
    /// </summary>
    [SwaggerSchema("fatTru ( SatisFaturasi, AlisFaturasi, SatisIrsaliyesi, AlisIrsaliyesi, AlinanSiparis, VerilenSiparis, Fatura, Irsaliye, Siparis, Talep, Teklif, TalepTeklifListesi, AmbarGiris, AmbarCikis, AmbarGirisCikis, DepoTransferi, Masraf ", Nullable = true)]
    public InvoiceOperation fatTru { get; set; }
}
