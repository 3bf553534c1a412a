/*
 * Carries the result of a day-end report. The cash, bank and POS totals are set by the producer,
 * and TotalIncome, TotalExpense, Balance and CashBalance are recomputed from them on every read.
 * It also holds lists of table rows, remaining cash and bank balances, and open credit sales.
 * Every list starts empty, so readers see an empty list rather than null unless a caller assigns
 * null.
 */
using System.Collections.Generic;

namespace ZensaRo.Application.Features.RestaurantReport.DayEndReport
{
    public class DayEndReportResponse
    {
        /// <summary>Kasa tahsilatları (kasa = kasa kodu 100 ile başlayanlar).</summary>
        public decimal CashIncomeTotal { get; set; }
        /// <summary>Banka tahsilatları (kasa = banka kodu 102 ile başlayanlar).</summary>
        public decimal BankIncomeTotal { get; set; }
        /// <summary>POS tahsilatları.</summary>
        public decimal PosTotal { get; set; }
        /// <summary>
        /// Example: cash 100, bank 50 and POS 25 give 175. DomesticSalesInvoiceTotal is never added
        /// here.
        /// </summary>
        public decimal TotalIncome => CashIncomeTotal + BankIncomeTotal + PosTotal;

        /// <summary>Kasa ödemeleri.</summary>
        public decimal CashExpenseTotal { get; set; }
        /// <summary>Banka ödemeleri.</summary>
        public decimal BankExpenseTotal { get; set; }
        /// <summary>
        /// Only cash and bank expenses count, because there is no POS expense figure.
        /// </summary>
        public decimal TotalExpense => CashExpenseTotal + BankExpenseTotal;

        /// <summary>
        /// Example: income 175 and expense 60 give 115. The value goes negative when expenses
        /// exceed income.
        /// </summary>
        public decimal Balance => TotalIncome - TotalExpense;

        /// <summary>Yurt içi satış faturaları (247 legacy) toplamı.</summary>
        public decimal DomesticSalesInvoiceTotal { get; set; }

        /// <summary>Kasa dashboard uyumu: kasa tahsilat − kasa ödeme.</summary>
        public decimal CashBalance => CashIncomeTotal - CashExpenseTotal;

        /// <summary>Gün sonu raporu tablo satırları (dashboard ile aynı PR/PRX/PU/PUX/POS, cari, vergi, aktarım).</summary>
        public List<DayEndReportRowDto> Rows { get; set; } = new();

        /// <summary>GERİ KALAN KASA BAKİYELERİ (sadece kasa kodu 100.*).</summary>
        public List<DayEndReportKasaBalanceDto> KasaBalances { get; set; } = new();

        /// <summary>GERİ KALAN BANKA BAKİYELERİ (sadece banka kodu 102.*).</summary>
        public List<DayEndReportBankBalanceDto> BankBalances { get; set; } = new();

        /// <summary>VADELİLER (Açık Veresiye Satışlar) kalemleri.</summary>
        public List<DayEndReportCreditSaleDto> CreditSales { get; set; } = new();
    }

    /// <summary>Gün sonu raporu tablo satırı (UI dokümanındaki 18 satır ile hizalı).</summary>
    public class DayEndReportRowDto
    {
        /// <summary>Satır anahtarı: KasaTahsilat, BankaTahsilat, POSTahsilat, KasaOdeme, BankaOdeme, INVOICE, KDV, CARI_DEVIR, ACIK_SATIS, VERESIYE_ODEMESI, AKTARIM_001, AKTARIM_102</summary>
        public string RowType { get; set; } = string.Empty;
        /// <summary>
        /// Label and SubLabel have no initializer, so unlike RowType they stay null until set.
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// Income and Expense are nullable, so a row can leave a column without a value, which is
        /// distinct from zero.
        /// </summary>
        public string SubLabel { get; set; }
        /// <summary>Gelir sütunu (tahsilat / faturadan hesaplanan).</summary>
        public decimal? Income { get; set; }
        /// <summary>Gider sütunu (ödeme).</summary>
        public decimal? Expense { get; set; }
    }

    /// <summary>Kasa bakiyesi dönem özeti (DovizTuru=0 tl).</summary>
    public class DayEndReportKasaBalanceDto
    {
        /// <summary>Genel.Kasa adı; kod listesiyle eşleşmeyenler dahil kasa satırları.</summary>
        public string KasaIsim { get; set; }
        /// <summary>
        /// The balance for one cash register is a single decimal, and this type holds no currency
        /// field.
        /// </summary>
        public decimal Balance { get; set; }
    }

    /// <summary>Banka bakiyesi (hesap 102.* + bakiye).</summary>
    public class DayEndReportBankBalanceDto
    {
        /// <summary>
        /// Pairs the account text with its balance; nothing in this type checks Hesap against a
        /// code pattern.
        /// </summary>
        public string Hesap { get; set; }
        public decimal Bakiye { get; set; }
    }

    /// <summary>Vadeli (açık veresiye) satır detayı.</summary>
    public class DayEndReportCreditSaleDto
    {
        /// <summary>
        /// One open credit-sale line: CariIsim stays null unless set, and Tutar defaults to zero.
        /// </summary>
        public string CariIsim { get; set; }
        public decimal Tutar { get; set; }
    }
}
