/*
 * Carries one stock transaction under English names. Each trailing comment gives the column the
 * property corresponds to. Serial records travel in the nested list, so one instance returns a
 * transaction together with its serials. All scalar fields are nullable.
 */
using System;
using ZensaRo.Application.Models.Stock.Entity;

namespace ZensaRo.Application.Models.Stock.Dtos
{
    public class GetStockTransactionDto
    {
        public int? StockTransactionId { get; set; } // StokHareketleriID

        public int? StockId { get; set; } // StokID

        public DateTime? TransactionDate { get; set; } // IslemTarihi

        public string? DocumentNumber { get; set; } // BelgeNo

        public string? DocumentType { get; set; } // BelgeTipi

        public int? WarehouseId { get; set; } // DepoID

        public string? WarehouseCode { get; set; } // DepoKodu

        public int? SalesmanId { get; set; } // PlasiyerID

        public string? SalesmanCode { get; set; } // PlasiyerKodu

        public string? InOut { get; set; } // GC

        public decimal? Quantity { get; set; } // Miktar

        public string? Unit { get; set; } // Birim

        public decimal? BaseQuantity { get; set; } // TemelMiktar

        public string? BaseUnit { get; set; } // TemelBirim

        public decimal? Price { get; set; } // Fiyat

        public decimal? Amount { get; set; } // Tutar

        public decimal? CurrencyPrice { get; set; } // DovizFiyat

        public int? CurrencyId { get; set; } // DovizID

        public string? CurrencyCode { get; set; } // DovizKodu

        public decimal? CurrencyAmount { get; set; } // DovizTutar

        /// <summary>
        /// ExchangeRate is carried beside CurrencyPrice and CurrencyAmount, but nothing here
        /// derives one from the others.
        /// </summary>
        public decimal? ExchangeRate { get; set; } // DovizKuru

        public string? Description { get; set; } // Aciklama

        public DateTime? CreatedDate { get; set; } // KayitTarihi

        public string? CreatedByUser { get; set; } // KayitYapanKullanici

        public DateTime? UpdatedDate { get; set; } // DuzenlemeTarihi

        public string? UpdatedByUser { get; set; } // DuzenlemeYapanKullanici

        public bool? IsDeleted { get; set; } // Silindi

        public DateTime? DeletedDate { get; set; } // SilinenTarih

        public string? DeletedByUser { get; set; } // SilenKullanici

        public bool? IsProcessed { get; set; } // Islendi

        public int? ParentId { get; set; } // UstID

        public string? Type { get; set; } // Turu

        public int? GroupCode1Id { get; set; } // GrupKodu1ID

        /// <summary>
        /// GroupCode1 has no mapping comment, unlike GroupCode1Id above it.
        /// </summary>
        public string? GroupCode1 { get; set; }
        
        /// <summary>
        /// The list starts empty, so a new instance without serials serializes as an empty array.
        /// It becomes null only if a caller or the JSON input sets it to null.
        /// </summary>
        public List<GetStockSeriesDto> getStockSeriesDtos { get; set; } = new List<GetStockSeriesDto>();
    }
}
