/*
 * Carries the full input for one save-or-change call through MediatR. A caller fills the
 * properties and sends the object, and MediatR routes it to the handler registered for this
 * request type, which returns a Response wrapping InvoiceRegistrationProcessingResponse. The class
 * holds no logic: islem selects the record operation, fatIslem the document kind, and every
 * scalar, binary blob and child list reaches the handler exactly as bound. SwaggerSchema
 * attributes only shape the generated OpenAPI description and never validate or convert values.
 * Only the Required attributes take part in model validation.
 */
using ZensaRo.Application.Enums;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Invoice.Entity;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Domain.Entities.Invoice;

using MediatR;
using Newtonsoft.Json;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;


namespace ZensaRo.Application.Features.Invoice.InvoiceRegistrationProcessing
{
    /// <summary>
    /// All properties have public setters and no initializers, so model binding alone decides their
    /// values. Nothing here computes, defaults or cross-checks totals, rates or amounts.
    /// </summary>
    public partial class InvoiceRegistrationProcessingRequest : IRequest<Response<InvoiceRegistrationProcessingResponse>>
    {
        
        /// <summary>
        /// RecordOperation is a value type, so Required can never see null here. A body that omits
        /// islem binds to the enum's default member and still passes validation, so this attribute
        /// does not by itself detect a missing operation.
        /// </summary>
        [SwaggerSchema("KayitIslemi ( Yeni, Kaydet, Sil, Vazgec, Temizle, Yenile ) ", Nullable = false)]
        [Required]
        public RecordOperation islem { get; set; }

        /// <summary>
        /// The same rule as islem applies: an omitted value becomes the default InvoiceOperation
        /// member. The names in the description are plain text and are not checked against the
        /// enum's actual members.
        /// </summary>
        [SwaggerSchema("fatIslem ( SatisFaturasi, AlisFaturasi, SatisIrsaliyesi, AlisIrsaliyesi, AlinanSiparis, VerilenSiparis, Fatura, Irsaliye, Siparis, Talep, Teklif, TalepTeklifListesi, AmbarGiris, AmbarCikis, AmbarGirisCikis, DepoTransferi, Masraf ) ", Nullable = false)]
        [Required]
        public InvoiceOperation fatIslem { get; set; }

        [SwaggerSchema("FaturaTipi", Nullable = false)]
        public InvoiceType InvoiceType { get; set; }

        /// <summary>
        /// Nullable, so a body may leave the document id out. The class does not tie whether it is
        /// present to the chosen islem.
        /// </summary>
        [SwaggerSchema("Fatura ID", Nullable = false)]
        public int? InvoiceId { get; set; }

        /// <summary>
        /// Required cannot reject an omitted DateTime either. A missing Date binds to
        /// DateTime.MinValue and passes validation.
        /// </summary>
        [Required]
        [SwaggerSchema("Tarih", Nullable = false)]
        public DateTime Date { get; set; }

        /// <summary>
        /// Kept as free text apart from Date, with no format enforced here. A value such as "14:30"
        /// is carried unparsed.
        /// </summary>
        [SwaggerSchema("Fatura Saati", Nullable = false)]
        public string? Time { get; set; }

        /// <summary>
        /// MaturityDate is not derived from Date plus MaturityDay. With a MaturityDay of 30, the
        /// MaturityDate sent is whatever the caller put, and both values are kept as given.
        /// </summary>
        [SwaggerSchema("VadeGunu", Nullable = false)]
        public int MaturityDay { get; set; }

        [SwaggerSchema("VadeTarihi", Nullable = false)]
        public DateTime MaturityDate { get; set; }

        /// <summary>
        /// Carried as sent, and not recomputed from the totals below.
        /// </summary>
        [SwaggerSchema("KalanTutar", Nullable = false)]
        public decimal RemainingAmount { get; set; }

        [SwaggerSchema("GrupKodu1ID", Nullable = false)]
        public int? GroupCode1ID { get; set; }

        [SwaggerSchema("GrupKodu2ID", Nullable = false)]
        public int? GroupCode2ID { get; set; }

        [SwaggerSchema("Muhasebelestirilmis", Nullable = false)]
        public bool Accounted { get; set; }

        [SwaggerSchema("FaturasiKesilmis", Nullable = false)]
        public bool Invoiced { get; set; }

        [SwaggerSchema("FaturasiIptal", Nullable = false)]
        public bool InvoiceCancelled { get; set; }

        [SwaggerSchema("CariHareketineIslensin", Nullable = false)]
        public bool ProcessToCustomerTransaction { get; set; }

        [SwaggerSchema("StokHareketineIslensin", Nullable = false)]
        public bool ProcessToStockTransaction { get; set; }

        /// <summary>
        /// Rate and amount are independent nullable inputs, and neither is calculated from the
        /// other. A DiscountRate of 10 on a SubTotal of 200 arrives with whatever DiscountAmount
        /// the caller supplied, not necessarily 20. Null means the value was not sent, which is
        /// distinct from 0.
        /// </summary>
        [SwaggerSchema("IskontoTutari", Nullable = true)]
        public decimal? DiscountAmount { get; set; }

        [SwaggerSchema("IskontoOrani", Nullable = true)]
        public decimal? DiscountRate { get; set; }

        [SwaggerSchema("Dovizli", Nullable = false)]
        public bool ForeignCurrency { get; set; }

        /// <summary>
        /// The currency is given here as a string id, while CurrenyId further down is a nullable
        /// int. The two are bound separately and not reconciled.
        /// </summary>
        [SwaggerSchema("DovizVarsayilanID", Nullable = true)]
        public string? DefaultCurrencyId { get; set; }

        [SwaggerSchema("DovizVarsayilanKur", Nullable = true)]
        public decimal? DefaultCurrencyRate { get; set; }

        /// <summary>
        /// These totals and the VAT, withholding and discount figures that follow are taken
        /// verbatim. Null means the field was absent from the body, not a zero amount.
        /// </summary>
        [SwaggerSchema("Toplam", Nullable = true)]
        public decimal? Total { get; set; }

        [SwaggerSchema("AraToplam", Nullable = true)]
        public decimal? SubTotal { get; set; }

        [SwaggerSchema("SatirIskontosu", Nullable = true)]
        public decimal? LineDiscount { get; set; }

        [SwaggerSchema("HesaplananKdv", Nullable = true)]
        public decimal? CalculatedVat { get; set; }

        [SwaggerSchema("AltIskonto", Nullable = true)]
        public decimal? AdditionalDiscount { get; set; }

        [SwaggerSchema("TevkifatTutari", Nullable = true)]
        public decimal? WithholdingAmount { get; set; }

        [SwaggerSchema("ToplamIskonto", Nullable = true)]
        public decimal? TotalDiscount { get; set; }

        [SwaggerSchema("OdenecekKdv", Nullable = true)]
        public decimal? PayableVat { get; set; }

        [SwaggerSchema("GenelToplam", Nullable = true)]
        public decimal? GrandTotal { get; set; }

        [SwaggerSchema("PlasiyerID", Nullable = true)]
        public int? SalesmanId { get; set; }

        [SwaggerSchema("CariID", Nullable = true)]
        public int? CustomerId { get; set; }

        [SwaggerSchema("CariIsim", Nullable = true)]
        public string? CustomerName { get; set; }

        [SwaggerSchema("CariAdres", Nullable = true)]
        public string? CustomerAddress { get; set; }

        [SwaggerSchema("CariVergiDairesi", Nullable = true)]
        public string? CustomerTaxOffice { get; set; }

        [SwaggerSchema("CariVergiNumarasi", Nullable = true)]
        public string? CustomerTaxNumber { get; set; }

        [SwaggerSchema("CariTelefon", Nullable = true)]
        public string? CustomerPhone { get; set; }

        [SwaggerSchema("CariCepTelefonu", Nullable = true)]
        public string? CustomerMobilePhone { get; set; }

        [SwaggerSchema("CariIlce", Nullable = true)]
        public string? CustomerDistrict { get; set; }

        [SwaggerSchema("CariIl", Nullable = true)]
        public string? CustomerCity { get; set; }

        [SwaggerSchema("CariUlke", Nullable = true)]
        public string? CustomerCountry { get; set; }

        [SwaggerSchema("TeslimCariID", Nullable = true)]
        public int? DeliveryCustomerId { get; set; }

        [SwaggerSchema("TeslimCariIsim", Nullable = true)]
        public string? DeliveryCustomerName { get; set; }

        [SwaggerSchema("TeslimCariAdres", Nullable = true)]
        public string? DeliveryCustomerAddress { get; set; }

        [SwaggerSchema("TeslimCariIlce", Nullable = true)]
        public string? DeliveryCustomerDistrict { get; set; }

        [SwaggerSchema("TeslimCariIl", Nullable = true)]
        public string? DeliveryCustomerCity { get; set; }

        [SwaggerSchema("TeslimCariUlke", Nullable = true)]
        public string? DeliveryCustomerCountry { get; set; }

        [SwaggerSchema("TeslimCariTelefon", Nullable = true)]
        public string? DeliveryCustomerPhone { get; set; }

        [SwaggerSchema("TeslimCariCepTelefonu", Nullable = true)]
        public string? DeliveryCustomerMobilePhone { get; set; }

        [SwaggerSchema("Aciklama1", Nullable = true)]
        public string? Note1 { get; set; }

        [SwaggerSchema("Aciklama2", Nullable = true)]
        public string? Note2 { get; set; }

        [SwaggerSchema("Aciklama3", Nullable = true)]
        public string? Note3 { get; set; }

        [SwaggerSchema("Aciklama4", Nullable = true)]
        public string? Note4 { get; set; }

        [SwaggerSchema("Aciklama5", Nullable = true)]
        public string? Note5 { get; set; }

        [SwaggerSchema("Aciklama6", Nullable = true)]
        public string? Note6 { get; set; }

        [SwaggerSchema("KayitYapanKullanici", Nullable = true)]
        public string? CreatedByUser { get; set; }

        [SwaggerSchema("GelenIrsaliye", Nullable = false)]
        public bool IncomingDeliveryNote { get; set; }

        [SwaggerSchema("Gecici", Nullable = false)]
        public bool Temporary { get; set; }

        [SwaggerSchema("GeciciID", Nullable = true)]
        public string? TemporaryId { get; set; }
        /// <summary>
        /// In JSON, both Newtonsoft.Json and System.Text.Json read a byte array as a base64 string.
        /// The class does not define or check the layout of the decoded bytes.
        /// </summary>
        [SwaggerSchema("dtKalemler", Nullable = true)]
        public byte[]? ItemsBinary { get; set; }

        /// <summary>
        /// Bound as base64 like ItemsBinary. It sits alongside the closedInvoiceInfos list at the
        /// end of the class and is not kept in step with it.
        /// </summary>
        [SwaggerSchema("dtFaturaKapali", Nullable = true)]
        public byte[]? InvoiceClosedBinary { get; set; }

        [SwaggerSchema("EkKesintiler", Nullable = true)]
        public decimal? AdditionalDeductions { get; set; }

        [SwaggerSchema("OtvTutari", Nullable = true)]
        public decimal? OtvAmount { get; set; }

        [SwaggerSchema("CariDovizHareketineIsle", Nullable = false)]
        public bool ProcessToCustomerCurrencyTransaction { get; set; }

        /// <summary>
        /// Rounding and the G_ decimals are non-nullable. An omitted value therefore arrives as 0,
        /// whatever the schema's Nullable flag says.
        /// </summary>
        [SwaggerSchema("Yuvarlama", Nullable = true)]
        public decimal Rounding { get; set; }

        [SwaggerSchema("G_BirimFiyat", Nullable = true)]
        public decimal G_UnitPrice { get; set; }

        /// <summary>
        /// This is the only G_ field held as text. Its expected values are not constrained here.
        /// </summary>
        [SwaggerSchema("G_FiyatAktar", Nullable = true)]
        public string? G_PriceTransfer { get; set; }

        [SwaggerSchema("G_FiyatOran", Nullable = true)]
        public decimal G_PriceRate { get; set; }

        [SwaggerSchema("G_FiyatOranArttir", Nullable = true)]
        public bool G_IncreasePriceRate { get; set; }

        /// <summary>
        /// There are six rate slots here and six amount slots below, paired only by their number
        /// suffix. The class does not link rate n to amount n or fix the order in which they apply.
        /// </summary>
        [SwaggerSchema("G_IskontoOrani1", Nullable = true)]
        public decimal G_DiscountRate1 { get; set; }

        [SwaggerSchema("G_IskontoOrani2", Nullable = true)]
        public decimal G_DiscountRate2 { get; set; }

        [SwaggerSchema("G_IskontoOrani3", Nullable = true)]
        public decimal G_DiscountRate3 { get; set; }

        [SwaggerSchema("G_IskontoOrani4", Nullable = true)]
        public decimal G_DiscountRate4 { get; set; }

        [SwaggerSchema("G_IskontoOrani5", Nullable = true)]
        public decimal G_DiscountRate5 { get; set; }

        [SwaggerSchema("G_IskontoOrani6", Nullable = true)]
        public decimal G_DiscountRate6 { get; set; }

        /// <summary>
        /// Each amount is taken as sent. For example, G_DiscountRate1 of 5 on a 1000 base is not
        /// turned into a G_DiscountAmount1 of 50 here.
        /// </summary>
        [SwaggerSchema("G_IskontoTutari1", Nullable = true)]
        public decimal G_DiscountAmount1 { get; set; }

        [SwaggerSchema("G_IskontoTutari2", Nullable = true)]
        public decimal G_DiscountAmount2 { get; set; }

        [SwaggerSchema("G_IskontoTutari3", Nullable = true)]
        public decimal G_DiscountAmount3 { get; set; }

        [SwaggerSchema("G_IskontoTutari4", Nullable = true)]
        public decimal G_DiscountAmount4 { get; set; }

        [SwaggerSchema("G_IskontoTutari5", Nullable = true)]
        public decimal G_DiscountAmount5 { get; set; }

        [SwaggerSchema("G_IskontoTutari6", Nullable = true)]
        public decimal G_DiscountAmount6 { get; set; }

        /// <summary>
        /// The special discount is also split into a separate rate and amount, with neither derived
        /// from the other.
        /// </summary>
        [SwaggerSchema("G_OzelIskonto", Nullable = true)]
        public decimal G_SpecialDiscountRate { get; set; }

        [SwaggerSchema("G_OzelIskontoTutar", Nullable = true)]
        public decimal G_SpecialDiscountAmount { get; set; }

        [SwaggerSchema("BaglantiBelgeNo", Nullable = true)]
        public string? LinkedDocumentNo { get; set; }

        /// <summary>
        /// Ettn and the Gib fields that follow are plain nullable strings with no format or length
        /// checks.
        /// </summary>
        [SwaggerSchema("ETTN", Nullable = true)]
        public string? Ettn { get; set; }

        [SwaggerSchema("GibBelgeTipi", Nullable = true)]
        public string? GibDocumentType { get; set; }

        [SwaggerSchema("GibBelgeTuru", Nullable = true)]
        public string? GibDocumentCategory { get; set; }

        [SwaggerSchema("GibBelgeNo", Nullable = true)]
        public string? GibDocumentNo { get; set; }

        [SwaggerSchema("GibPostaKutusu", Nullable = true)]
        public string? GibMailbox { get; set; }

        [SwaggerSchema("GibGonderimTipi", Nullable = true)]
        public string? GibSendType { get; set; }

        [SwaggerSchema("HarcamaBirimiVergiNo", Nullable = true)]
        public string? SpendingUnitTaxNo { get; set; }

        [SwaggerSchema("UlkeKod", Nullable = true)]
        public string? CountryCode { get; set; }

        /// <summary>
        /// A true flag does not make the payment fields below required. Each may still be null.
        /// </summary>
        [SwaggerSchema("OdemeBilgisiGonder", Nullable = false)]
        public bool SendPaymentInfo { get; set; }

        [SwaggerSchema("OdemeTarihi", Nullable = true)]
        public DateTime? PaymentDate { get; set; }

        [SwaggerSchema("OdemeSekli", Nullable = true)]
        public string? PaymentType { get; set; }

        [SwaggerSchema("OdemeKodu", Nullable = true)]
        public string? PaymentCode { get; set; }

        [SwaggerSchema("OdemeKanali", Nullable = true)]
        public string? PaymentChannel { get; set; }

        [SwaggerSchema("OdemeHesapNo", Nullable = true)]
        public string? PaymentAccountNo { get; set; }

        /// <summary>
        /// EDocument and EDocuments further down share the same schema description but are separate
        /// properties, each bound on its own.
        /// </summary>
        [SwaggerSchema("EBelge", Nullable = false)]
        public bool EDocument { get; set; }

        [SwaggerSchema("DovizliEFaturaGonder", Nullable = false)]
        public bool SendForeignCurrencyInvoice { get; set; }

        /// <summary>
        /// These internet-sales fields are all optional and independent of one another.
        /// </summary>
        [SwaggerSchema("InternetSatisWebAdresi", Nullable = true)]
        public string? InternetSalesWebsite { get; set; }

        [SwaggerSchema("InternetSatisOdemeTarihi", Nullable = true)]
        public DateTime? InternetSalesPaymentDate { get; set; }

        [SwaggerSchema("InternetSatisOdemeSekli", Nullable = true)]
        public string? InternetSalesPaymentType { get; set; }

        [SwaggerSchema("InternetSatisOdemeAraci", Nullable = true)]
        public string? InternetSalesPaymentProvider { get; set; }

        [SwaggerSchema("InternetSatisGonderimTarihi", Nullable = true)]
        public DateTime? InternetSalesDeliveryDate { get; set; }

        [SwaggerSchema("InternetSatisTasiyanUnvan", Nullable = true)]
        public string? InternetSalesCarrierTitle { get; set; }

        [SwaggerSchema("InternetSatisTasiyanVKN", Nullable = true)]
        public string? InternetSalesCarrierTaxNo { get; set; }

        [SwaggerSchema("Firma Türü", Nullable = false)]
        public string? CustomerType { get; set; }

        [SwaggerSchema("FaturaNo", Nullable = false)]
        public string? InvoiceNumber { get; set; }

        [SwaggerSchema("EBelge", Nullable = false)]
        public bool EDocuments { get; set; }

        /// <summary>
        /// This is a nullable int id, separate from the string DefaultCurrencyId above.
        /// </summary>
        [SwaggerSchema("DovizId", Nullable = false)]
        public int? CurrenyId { get; set; }

        /// <summary>
        /// Under Newtonsoft.Json this property is read and written under the key given in
        /// JsonProperty rather than under its own name. It is declared non-nullable, but the
        /// annotation has no runtime effect, so an omitted key leaves it null.
        /// </summary>
        [SwaggerSchema("Gib Belge Turu", Nullable = false)]
        [JsonProperty("gib_document_turu")]
        public string GIBDocumentTour { get; set; }


        /// <summary>
        /// Like GIBDocumentTour, an omitted value is null at runtime despite the non-nullable
        /// declaration. It shares its description with SpendingUnitTaxNo, and the two are not kept
        /// in sync.
        /// </summary>
        [SwaggerSchema("HarcamaBirimiVergiNo", Nullable = false)]
        public string ExpenditureUnitTaxNumber { get; set; }


        /// <summary>
        /// These delivery address fields are distinct from the DeliveryCustomer address fields
        /// above and are bound separately.
        /// </summary>
        [SwaggerSchema("Teslim Il", Nullable = false)]
        public string? DeliveryCity { get; set; }

        [SwaggerSchema("Teslim Ilce", Nullable = false)]
        public string? DeliveryDistrict { get; set; }

        [SwaggerSchema("Teslim Adres", Nullable = false)]
        public string? DeliveryAddress { get; set; }

        [SwaggerSchema("Teslim Posta Kodu", Nullable = false)]
        public string? DeliveryPostalCode { get; set; }

        /// <summary>
        /// A non-nullable DateTime, so an omitted shipment date arrives as DateTime.MinValue
        /// instead of null.
        /// </summary>
        [SwaggerSchema("Sevk Tarihi", Nullable = false)]
        public DateTime ShipmentDate { get; set; }

        /// <summary>
        /// DispatchTime and ShipmentTime below both describe a dispatch time as unparsed text. They
        /// are independent properties.
        /// </summary>
        [SwaggerSchema("Sevk Saati", Nullable = false)]
        public string? DispatchTime { get; set; }

        [SwaggerSchema("Tasiyici Vergi No", Nullable = false)]
        public string? CarrierTaxNumber { get; set; }

        /// <summary>
        /// This is separate from GrandTotal, which has the same description. Neither is copied into
        /// the other.
        /// </summary>
        [SwaggerSchema("GenelToplam", Nullable = false)]
        public decimal? GeneralTotal { get; set; }

        [SwaggerSchema("DovizGenelToplam", Nullable = false)]
        public decimal? ExchangeRateTotal { get; set; }

        /// <summary>
        /// The down payment and instalment start and contract fields travel beside
        /// customerInstallmentRegister. Nothing here checks the instalment list against them.
        /// </summary>
        [SwaggerSchema("Peşinat", Nullable = false)]
        public decimal? DownPayment { get; set; }

        [SwaggerSchema("TaksitBaslamaTarihi", Nullable = false)]
        public DateTime? InstalmentStartDate { get; set; }

        [SwaggerSchema("TaksitSozlesmeNo", Nullable = false)]
        public string? InstalmentContractNo { get; set; }

        /// <summary>
        /// These carrier, vehicle and driver fields carry no Nullable flag in their schema. They
        /// are optional strings, taken as sent.
        /// </summary>
        [SwaggerSchema("Taşıyıcı Ünvanı")]
        public string? CarrierTitle { get; set; }

        /// <summary>
        /// This is distinct from CarrierTaxNumber and InternetSalesCarrierTaxNo, and all three are
        /// bound independently.
        /// </summary>
        [SwaggerSchema("Taşıyıcı Vergi/Kimlik Numarası")]
        public string? CarrierTaxOrIdNumber { get; set; }

        [SwaggerSchema("Araç Plaka Numarası")]
        public string? VehiclePlateNumber { get; set; }

        [SwaggerSchema("Şoför Adı")]
        public string? DriverFirstName { get; set; }

        [SwaggerSchema("Şoför Soyadı")]
        public string? DriverLastName { get; set; }

        [SwaggerSchema("Şoför TC Kimlik Numarası")]
        public string? DriverTcNo { get; set; }

        [SwaggerSchema("Dorse Plaka Numarası")]
        public string? TrailerPlateNumber { get; set; }

        [SwaggerSchema("Sipariş Numarası")]
        public string? OrderNumber { get; set; }

        [SwaggerSchema("Sipariş Tarihi")]
        public DateTime? OrderDate { get; set; }

        /// <summary>
        /// This duplicates the meaning of DispatchTime. Whichever one the handler reads is the one
        /// that matters.
        /// </summary>
        [SwaggerSchema("Sevk Saati")]
        public string? ShipmentTime { get; set; }

        /// <summary>
        /// The additional document id and its date are optional and not required to appear
        /// together.
        /// </summary>
        [SwaggerSchema("Ek Doküman ID")]
        public string? AdditionalDocumentId { get; set; }

        [SwaggerSchema("Ek Doküman Tarihi")]
        public DateTime? AdditionalDocumentDate { get; set; }


        /// <summary>
        /// There is no initializer, so a body that omits this list leaves it null rather than
        /// empty. An empty JSON array yields an empty list.
        /// </summary>
        [SwaggerSchema("Satır Bilgileri", Nullable = false)]
        public List<InvoiceItemDto> invoiceItemDtos { get; set; }

        /// <summary>
        /// Like invoiceItemDtos, this is null when absent. The class does not check that the links
        /// refer to entries in invoiceItemDtos.
        /// </summary>
        [SwaggerSchema("Satır Bağlantı Bilgileri", Nullable = false)]
        public List<InvoiceLinks> invoiceLinks { get; set; }


        /// <summary>
        /// This is null when absent. Its entries are not summed into AdditionalDeductions.
        /// </summary>
        [SwaggerSchema("Ek Kesintiler Bilgileri", Nullable = false)]
        public List<InvoiceAdditionalDeduction> InvoiceAdditionalDeductions { get; set; }

        /// <summary>
        /// This is null when absent. The class does not check the instalments against DownPayment
        /// or GrandTotal.
        /// </summary>
        [SwaggerSchema("Cari Taksit Bilgileri", Nullable = false)]
        public List<CustomerInstallmentRegister> customerInstallmentRegister { get; set; }

        /// <summary>
        /// This is null when absent. The VAT lines are not totalled against CalculatedVat or
        /// PayableVat here.
        /// </summary>
        [SwaggerSchema("KdvAyrintisi Bilgileri", Nullable = false)]
        public List<VatDetail> vatDetails { get; set; }

        /// <summary>
        /// This is null when absent, and it is carried separately from the InvoiceClosedBinary
        /// blob.
        /// </summary>
        [SwaggerSchema("Kapalı Fatura Bilgileri", Nullable = false)]
        public List<ClosedInvoiceInfo> closedInvoiceInfos { get; set; }

    }
}
