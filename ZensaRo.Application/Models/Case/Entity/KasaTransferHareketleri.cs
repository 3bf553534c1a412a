/*
 * Records one transfer between two desks, naming the Cikis and Giris desks by code and name, with
 * date, document number, amount and report code. CaseTransferMovementsDto mirrors it.
 */
using Microsoft.EntityFrameworkCore;
using System;

namespace ZensaRo.Application.Models.Case.Entity;

public class KasaTransferHareketleri
{
    public string GuidID { get; set; }
    public string CikisKasaKod { get; set; }
    public string CikisKasaIsim { get; set; }
    public string GirisKasaKod { get; set; }
    public string GirisKasaIsim { get; set; }
    public DateTime? IslemTarihi { get; set; }
    public string BelgeNo { get; set; }
    public string Aciklama { get; set; }
    public decimal? Tutar { get; set; }
    public string RaporKodu { get; set; }
    /// <summary>
    /// KayitTarihi is a string, unlike IslemTarihi, which is a DateTime?.
    /// </summary>
    public string KayitTarihi { get; set; }
    public string KayitYapanKullanici { get; set;}
}
