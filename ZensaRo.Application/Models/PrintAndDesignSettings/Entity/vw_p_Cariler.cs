/*
 * Maps one row of a customer account view for printing. It holds identity and status, address and
 * tax data, role flags, contacts, six group code and name pairs, terms and risk settings, identity
 * card fields, audit fields and balance figures. Every property is nullable and none is computed,
 * so balances and risk values appear exactly as the view supplies them.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class vw_p_Cariler
{
    public int? CariID { get; set; }
    public bool? Durum { get; set; }
    public System.DateTime? KayitTarihi { get; set; }
    public string? CariKod { get; set; }
    public string? CariIsim { get; set; }
    public string? Adres { get; set; }
    public string? Ilce { get; set; }
    public string? Il { get; set; }
    public string? Ulke { get; set; }
    public string? Bolge { get; set; }
    public string? VergiDairesi { get; set; }
    public string? VergiNumarasi { get; set; }
    public string? TCKimlikNo { get; set; }
    public string? PostaKodu { get; set; }
    /// <summary>
    /// Alici, Satici and Personel are independent flags: one account can carry any combination, and
    /// a null flag counts as neither true nor false.
    /// </summary>
    public bool? Alici { get; set; }
    public bool? Satici { get; set; }
    public bool? Personel { get; set; }
    public string? Telefon1 { get; set; }
    public string? Telefon2 { get; set; }
    public string? EMail { get; set; }
    public string? Faks { get; set; }
    public string? CepTelefonu { get; set; }
    public string? WebSite { get; set; }
    /// <summary>
    /// The GRupKod and GRupIsim pairs keep their mixed-case spelling. YKDataSet.ChangeNames turns
    /// GRupKod1 into GRup Kod1, because it adds a space only before an uppercase letter that
    /// follows a lowercase one.
    /// </summary>
    public string? GRupKod1 { get; set; }
    public string? GRupIsim1 { get; set; }
    public string? GRupKod2 { get; set; }
    public string? GRupIsim2 { get; set; }
    public string? GRupKod3 { get; set; }
    public string? GRupIsim3 { get; set; }
    public string? GRupKod4 { get; set; }
    public string? GRupIsim4 { get; set; }
    public string? GRupKod5 { get; set; }
    public string? GRupIsim5 { get; set; }
    public string? GRupKod6 { get; set; }
    public string? GRupIsim6 { get; set; }
    public string? HesapTuru { get; set; }
    /// <summary>
    /// Kilitli and KilitAciklamasi are not tied together here, so a locked account may have no
    /// explanation.
    /// </summary>
    public bool? Kilitli { get; set; }
    public string? KilitAciklamasi { get; set; }
    public decimal? Iskonto1 { get; set; }
    public int? VadeGunu { get; set; }
    public decimal? ListeFiyat { get; set; }
    public string? Aciklama1 { get; set; }
    public string? Aciklama2 { get; set; }
    public string? Aciklama3 { get; set; }
    public string? Aciklama4 { get; set; }
    public string? Aciklama5 { get; set; }
    public string? Aciklama6 { get; set; }
    public bool? KrediAsimindaUyar { get; set; }
    public bool? CekSenetRiski { get; set; }
    public decimal? RiskLimiti { get; set; }
    public string? CuzdanTipi { get; set; }
    public string? CuzdanSeri { get; set; }
    public string? SeriNo { get; set; }
    public string? NufusTCKimlikNo { get; set; }
    public string? BabaAdi { get; set; }
    public string? AnaAdi { get; set; }
    public string? DogumYeri { get; set; }
    public System.DateTime? DogumTarihi { get; set; }
    public string? MedeniHali { get; set; }
    public string? Uyrugu { get; set; }
    public string? Cinsiyeti { get; set; }
    public string? NufusIlce { get; set; }
    public string? NufusIl { get; set; }
    public string? MahalleKoy { get; set; }
    public string? CiltNo { get; set; }
    public string? AileSiraNo { get; set; }
    public string? NufusDairesi { get; set; }
    public string? VerilisNedeni { get; set; }
    public bool? ServisPersoneli { get; set; }
    public System.DateTime? KayitYapanTarihDB { get; set; }
    public string? KayitYapanKullanici { get; set; }
    public System.DateTime? DuzenlemeTarihi { get; set; }
    public string? DuzenlemeYapanKullanici { get; set; }
    /// <summary>
    /// Borc, Alacak, Bakiye, ToplamBorc, ToplamAlacak and the text fields BorcAlacak and BakiyeTipi
    /// are each supplied separately; nothing in this class checks that Bakiye agrees with Borc and
    /// Alacak.
    /// </summary>
    public decimal? Borc { get; set; }
    public decimal? Alacak { get; set; }
    public decimal? Bakiye { get; set; }
    public decimal? ToplamBorc { get; set; }
    public decimal? ToplamAlacak { get; set; }
    public string? BorcAlacak { get; set; }
    public string? BakiyeTipi { get; set; }
}
