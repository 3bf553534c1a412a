namespace ZensaRo.Application.Models.Authority.Dtos
{
    /// <summary>
    /// Kullanıcı yetki bilgilerini içeren DTO sınıfı.
    /// Her alan boolean bir değer tutar ve kullanıcının ilgili modüllere erişim/izin durumunu belirler.
    /// </summary>
    public class UserPermissionDto
    {
        /// <summary>
        /// Ayarlar menüsündeki Aktarımlar seçeneğine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool AyarlarAktarimlar { get; set; }
        
        /// <summary>
        /// Ayarlar menüsündeki Genel Ayarlar seçeneğine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool AyarlarGenelAyarlar { get; set; }
        
        /// <summary>
        /// Ayarlar menüsündeki Özel Alan seçeneğine erişim izni
        /// </summary>
        /// <example>false</example>
        public bool AyarlarOzelAlan { get; set; }
        
        /// <summary>
        /// Ayarlar menüsündeki Özel Raporlar seçeneğine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool AyarlarOzelRaporlar { get; set; }
        
        /// <summary>
        /// Ana Ayarlar menüsüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Ayarlar { get; set; }

        /// <summary>
        /// Banka hareketlerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool BankaHareketiGor { get; set; }
        
        /// <summary>
        /// Banka hareketi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool BankaHareketiKaydet { get; set; }
        
        /// <summary>
        /// Banka hareketi silme izni
        /// </summary>
        /// <example>false</example>
        public bool BankaHareketiSil { get; set; }
        
        /// <summary>
        /// Banka Hareketleri modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool BankaHareketi { get; set; }
        
        /// <summary>
        /// Banka tanımları görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool BankaTanimlamaGor { get; set; }
        
        /// <summary>
        /// Banka tanımı kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool BankaTanimlamaKaydet { get; set; }
        
        /// <summary>
        /// Banka tanımı silme izni
        /// </summary>
        /// <example>false</example>
        public bool BankaTanimlamaSil { get; set; }
        
        /// <summary>
        /// Banka Tanımları modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool BankaTanimlama { get; set; }
        
        /// <summary>
        /// Havale/EFT işlemlerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool BankaHavaleEftGor { get; set; }
        
        /// <summary>
        /// Havale/EFT işlemi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool BankaHavaleEftKaydet { get; set; }
        
        /// <summary>
        /// Havale/EFT işlemi silme izni
        /// </summary>
        /// <example>false</example>
        public bool BankaHavaleEftSil { get; set; }

        /// <summary>
        /// Havale/EFT işlemlerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool BankaHavaleEft { get; set; }
        
        /// <summary>
        /// Banka raporlarına erişim izni
        /// </summary>
        /// <example>true</example>
        public bool BankaRapor { get; set; }
        
        /// <summary>
        /// Ana Banka modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Banka { get; set; }

        /// <summary>
        /// Cari hareketlerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool CariHareketGor { get; set; }
        
        /// <summary>
        /// Cari hareketi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool CariHareketKaydet { get; set; }
        
        /// <summary>
        /// Cari hareketi silme izni
        /// </summary>
        /// <example>false</example>
        public bool CariHareketSil { get; set; }
        
        /// <summary>
        /// Cari Hareketleri modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool CariHareket { get; set; }
        
        /// <summary>
        /// Cari kartları görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool CariKartGor { get; set; }
        
        /// <summary>
        /// Cari kartı kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool CariKartKaydet { get; set; }
        
        /// <summary>
        /// Cari kartı silme izni
        /// </summary>
        /// <example>false</example>
        public bool CariKartSil { get; set; }
        
        /// <summary>
        /// Cari Kartları modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool CariKart { get; set; }
        
        /// <summary>
        /// Cari virman işlemlerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool CariVirman { get; set; }
        
        /// <summary>
        /// Cari raporlarına erişim izni
        /// </summary>
        /// <example>true</example>
        public bool CariRapor { get; set; }
        
        /// <summary>
        /// Cari personel hareketlerine erişim izni
        /// </summary>
        /// <example>false</example>
        public bool CariPersonelHareketleri { get; set; }
        
        /// <summary>
        /// Ana Cari modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Cari { get; set; }
        
        /// <summary>
        /// Çek/Senet işlemlerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool CekSenet { get; set; }

        /// <summary>
        /// Alış faturalarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool AlisFaturasiGor { get; set; }
        
        /// <summary>
        /// Alış faturası kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool AlisFaturasiKaydet { get; set; }
        
        /// <summary>
        /// Alış faturası düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool AlisFaturasiDuzenle { get; set; }
        
        /// <summary>
        /// Alış faturası silme izni
        /// </summary>
        /// <example>false</example>
        public bool AlisFaturasiSil { get; set; }
        
        /// <summary>
        /// Alış Faturaları modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool AlisFaturasi { get; set; }
        
        /// <summary>
        /// Alış irsaliyelerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool AlisIrsaliyesiGor { get; set; }
        
        /// <summary>
        /// Alış irsaliyesi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool AlisIrsaliyesiKaydet { get; set; }
        
        /// <summary>
        /// Alış irsaliyesi düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool AlisIrsaliyesiDuzenle { get; set; }
        
        /// <summary>
        /// Alış irsaliyesi silme izni
        /// </summary>
        /// <example>false</example>
        public bool AlisIrsaliyesiSil { get; set; }
        
        /// <summary>
        /// Alış İrsaliyeleri modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool AlisIrsaliyesi { get; set; }
        
        /// <summary>
        /// Masraf fişlerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool MasrafFisiGor { get; set; }
        
        /// <summary>
        /// Masraf fişi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool MasrafFisiKaydet { get; set; }
        
        /// <summary>
        /// Masraf fişi düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool MasrafFisiDuzenle { get; set; }
        
        /// <summary>
        /// Masraf fişi silme izni
        /// </summary>
        /// <example>false</example>
        public bool MasrafFisiSil { get; set; }
        
        /// <summary>
        /// Masraf Fişleri modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool MasrafFisi { get; set; }
        
        /// <summary>
        /// Fatura raporlarına erişim izni
        /// </summary>
        /// <example>true</example>
        public bool FaturaRapor { get; set; }

        /// <summary>
        /// Satış faturalarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool SatisFaturasiGor { get; set; }
        
        /// <summary>
        /// Satış faturası kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool SatisFaturasiKaydet { get; set; }
        
        /// <summary>
        /// Satış faturası düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool SatisFaturasiDuzenle { get; set; }
        
        /// <summary>
        /// Satış faturası silme izni
        /// </summary>
        /// <example>false</example>
        public bool SatisFaturasiSil { get; set; }
        
        /// <summary>
        /// Satış Faturaları modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool SatisFaturasi { get; set; }
        
        /// <summary>
        /// Satış irsaliyelerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool SatisIrsaliyesiGor { get; set; }
        
        /// <summary>
        /// Satış irsaliyesi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool SatisIrsaliyesiKaydet { get; set; }
        
        /// <summary>
        /// Satış irsaliyesi düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool SatisIrsaliyesiDuzenle { get; set; }
        
        /// <summary>
        /// Satış irsaliyesi silme izni
        /// </summary>
        /// <example>false</example>
        public bool SatisIrsaliyesiSil { get; set; }
        
        /// <summary>
        /// Satış İrsaliyeleri modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool SatisIrsaliyesi { get; set; }

        /// <summary>
        /// Ana Fatura modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Fatura { get; set; }

        /// <summary>
        /// Kasa hareketlerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool KasaHareketiGor { get; set; }
    
        /// <summary>
        /// Kasa hareketi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool KasaHareketiKaydet { get; set; }
        
        /// <summary>
        /// Kasa hareketi silme izni
        /// </summary>
        /// <example>false</example>
        public bool KasaHareketiSil { get; set; }
        
        /// <summary>
        /// Kasa Hareketleri modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool KasaHareketi { get; set; }
        
        /// <summary>
        /// Kasa tanımlarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool KasaTanimlamaGor { get; set; }
        
        /// <summary>
        /// Kasa tanımı kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool KasaTanimlamaKaydet { get; set; }
        
        /// <summary>
        /// Kasa tanımı silme izni
        /// </summary>
        /// <example>false</example>
        public bool KasaTanimlamaSil { get; set; }

        /// <summary>
        /// Kasa Tanımları modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool KasaTanimlama { get; set; }
        
        /// <summary>
        /// Kasa transferlerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool KasaTransferiGor { get; set; }
        
        /// <summary>
        /// Kasa transferi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool KasaTransferiKaydet { get; set; }
        
        /// <summary>
        /// Kasa transferi silme izni
        /// </summary>
        /// <example>false</example>
        public bool KasaTransferiSil { get; set; }
        
        /// <summary>
        /// Kasa Transferleri modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool KasaTransferi { get; set; }
        
        /// <summary>
        /// Kasa raporlarına erişim izni
        /// </summary>
        /// <example>true</example>
        public bool KasaRapor { get; set; }
        
        /// <summary>
        /// Ana Kasa modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Kasa { get; set; }

        /// <summary>
        /// Randevuları görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool RandevuGor { get; set; }
        
        /// <summary>
        /// Randevu kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool RandevuKaydet { get; set; }
        
        /// <summary>
        /// Randevu düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool RandevuDuzenle { get; set; }
        
        /// <summary>
        /// Randevu silme izni
        /// </summary>
        /// <example>false</example>
        public bool RandevuSil { get; set; }
        
        /// <summary>
        /// Randevu modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Randevu { get; set; }

        /// <summary>
        /// Servis kayıtlarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool ServisGor { get; set; }
        
        /// <summary>
        /// Servis kaydı kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool ServisKaydet { get; set; }
        
        /// <summary>
        /// Servis kaydı düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool ServisDuzenle { get; set; }
        
        /// <summary>
        /// Servis kaydı silme izni
        /// </summary>
        /// <example>false</example>
        public bool ServisSil { get; set; }
        
        /// <summary>
        /// Servis modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Servis { get; set; }

        /// <summary>
        /// Stok hizmet kartlarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool StokHizmetKartiGor { get; set; }
        
        /// <summary>
        /// Stok hizmet kartı kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool StokHizmetKartiKaydet { get; set; }
        
        /// <summary>
        /// Stok hizmet kartı silme izni
        /// </summary>
        /// <example>false</example>
        public bool StokHizmetKartiSil { get; set; }
        
        /// <summary>
        /// Stok Hizmet Kartları modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool StokHizmetKarti { get; set; }
        
        /// <summary>
        /// Stok raporlarına erişim izni
        /// </summary>
        /// <example>true</example>
        public bool StokRapor { get; set; }
        
        /// <summary>
        /// Stok birleştirme işlemlerine erişim izni
        /// </summary>
        /// <example>false</example>
        public bool StokStokBirlestirme { get; set; }

        /// <summary>
        /// Stok etiket basımı yapma izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokEtiketBasimi { get; set; }
        
        /// <summary>
        /// Stok hareketlerini görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokHareketiGor { get; set; }
        
        /// <summary>
        /// Stok hareketi kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokHareketiKaydet { get; set; }
        
        /// <summary>
        /// Stok hareketi silme izni
        /// </summary>
        /// <example>false</example>
        public bool StokStokHareketiSil { get; set; }
        
        /// <summary>
        /// Stok Hareketleri modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokHareketi { get; set; }
        
        /// <summary>
        /// Stok kartlarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokKartiGor { get; set; }
        
        /// <summary>
        /// Stok kartı kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokKartiKaydet { get; set; }
        
        /// <summary>
        /// Stok kartı silme izni
        /// </summary>
        /// <example>false</example>
        public bool StokStokKartiSil { get; set; }
        
        /// <summary>
        /// Stok Kartları modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokKarti { get; set; }
        
        /// <summary>
        /// Stok sayımı yapma izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokSayim { get; set; }
        
        /// <summary>
        /// Stok fiyat listelerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool StokStokFiyatListesi { get; set; }

        /// <summary>
        /// Ana Stok modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Stok { get; set; }

        /// <summary>
        /// Hızlı satış modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool HizliSatis { get; set; }

        /// <summary>
        /// Hızlı satış raporlarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool HizliSatisRaporYetkisi { get; set; }

        /// <summary>
        /// Hızlı satış işlemlerini yapma izni
        /// </summary>
        /// <example>true</example>
        public bool HizliSatisIslemlerYetkisi { get; set; }

        /// <summary>
        /// Hızlı satış ayarlarını değiştirme izni
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisAyarlarYetkisi { get; set; }

        /// <summary>
        /// Fiyat değiştirme izni
        /// </summary>
        /// <example>true</example>
        public bool HizliSatisFiyatYetkisi { get; set; }

        /// <summary>
        /// İskonto yapma izni
        /// </summary>
        /// <example>true</example>
        public bool HizliSatisIskontoYetkisi { get; set; }

        /// <summary>
        /// İptal yapma izni
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisIptalYetkisi { get; set; }

        /// <summary>
        /// Fiyat seçimi yapma izni
        /// </summary>
        /// <example>true</example>
        public bool HizliSatisFiyatSecimiYetkisi { get; set; }

        /// <summary>
        /// Miktar değiştirme izni
        /// </summary>
        /// <example>true</example>
        public bool HizliSatisMiktarYetkisi { get; set; }

        /// <summary>
        /// Satışları görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool HizliSatisSatislar { get; set; }

        /// <summary>
        /// İkram görmesin yetkisi
        /// </summary>
        /// <example>true</example>
        public bool HizliSatisIkramGormesin { get; set; }

        /// <summary>
        /// Satışlar görüntülenmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisSatislarGormesin { get; set; }

        /// <summary>
        /// Cari kart görüntülemesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisCariKartGormesin { get; set; }

        /// <summary>
        /// Son faturayı geri alma izni
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisSonFaturayiGeriAl { get; set; }

        /// <summary>
        /// Cari tahsilatı yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisCariTahsilatYapamasin { get; set; }

        /// <summary>
        /// Nakit tahsilatı yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisNakitTahsilatiYapmasin { get; set; }

        /// <summary>
        /// Kredi kartı tahsilatı yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisKrediKartiTahsilatiYapmasin { get; set; }

        /// <summary>
        /// Veresiye tahsilatı yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisVeresiyeTahsilatiYapmasin { get; set; }

        /// <summary>
        /// Ödeme alma ekranını görmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool HizliSatisOdemeAlEkraniniGormesin { get; set; }

        /// <summary>
        /// İşlem düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool IslemDuzenleme { get; set; }

        /// <summary>
        /// Restaurant modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Restaurant { get; set; }

        /// <summary>
        /// İkram yapamasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantIkramYapamasin { get; set; }

        /// <summary>
        /// İndirim yapamasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantIndirimYapamasin { get; set; }

        /// <summary>
        /// Hesap kapatamasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantHesapKapatamasin { get; set; }

        /// <summary>
        /// Fiyat değişikliği yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantFiyatDegisikligiYapamasin { get; set; }

        /// <summary>
        /// Miktar azaltamasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantMiktarAzaltamasin { get; set; }

        /// <summary>
        /// Ürün iptal etmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantUrunIptalEdemesin { get; set; }

        /// <summary>
        /// Satış iptal etmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantSatisIptalEdemesin { get; set; }

        /// <summary>
        /// Masa aktaramasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantMasaAktaramasin { get; set; }

        /// <summary>
        /// Tüm fişleri görmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantTumFisleriGoremesin { get; set; }

        /// <summary>
        /// Ayarları görmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantAyarlariGoremesin { get; set; }

        /// <summary>
        /// Garson ekranı kullanma izni
        /// </summary>
        /// <example>false</example>
        public bool RestaurantGarsonEkraniKullan { get; set; }

        /// <summary>
        /// Mutfak yazdırılan ürün iptal edilmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantMutfakYazdirilanUrunIptalEdilmesin { get; set; }

        /// <summary>
        /// Yemeksepeti modülüne erişim izni
        /// </summary>
        /// <example>false</example>
        public bool YemekSepeti { get; set; }

        /// <summary>
        /// Getir Yemek modülüne erişim izni
        /// </summary>
        /// <example>false</example>
        public bool GetirYemek { get; set; }

        /// <summary>
        /// Trendyol Yemek modülüne erişim izni
        /// </summary>
        /// <example>false</example>
        public bool TrendyolYemek { get; set; }

        /// <summary>
        /// Gün sonu raporu görmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantGunSonuRaporunuGoremesin { get; set; }

        /// <summary>
        /// Nakit fiş görmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantNakitFisGoremesin { get; set; }

        /// <summary>
        /// Ürün miktarı azaltılmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool ResUrunMiktariAzaltilmasin { get; set; }

        /// <summary>
        /// Fiyat görmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantFiyatGormesin { get; set; }

        /// <summary>
        /// Cari tahsilat yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantCariTahsilatYapamasin { get; set; }

        /// <summary>
        /// İptal edilen ürün geri alınamasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantIptalEdilenUrunGeriAlinamasin { get; set; }

        /// <summary>
        /// Nakit tahsilatı yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantNakitTahsilatiYapmasin { get; set; }

        /// <summary>
        /// Kredi kartı tahsilatı yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantKrediKartiTahsilatiYapmasin { get; set; }

        /// <summary>
        /// Veresiye tahsilatı yapmasın yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantVeresiyeTahsilatiYapmasin { get; set; }

        /// <summary>
        /// Ödeme alma ekranını görmesin yetkisi
        /// </summary>
        /// <example>false</example>
        public bool RestaurantOdemeAlEkraniniGormesin { get; set; }

        /// <summary>
        /// PDA'da sadece kendi masalarına müdahale et yetkisi
        /// </summary>
        /// <example>false</example>
        public bool PDASadeceKendiMasalaraMudehaleEt { get; set; }

        /// <summary>
        /// Ana Sipariş modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Siparis { get; set; }
        
        /// <summary>
        /// Sipariş kayıtlarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool SiparisGor { get; set; }
        
        /// <summary>
        /// Sipariş kaydı kaydetme izni
        /// </summary>
        /// <example>true</example>
        public bool SiparisKaydet { get; set; }
        
        /// <summary>
        /// Sipariş kaydı düzenleme izni
        /// </summary>
        /// <example>true</example>
        public bool SiparisDuzenle { get; set; }
        
        /// <summary>
        /// Sipariş kaydı silme izni
        /// </summary>
        /// <example>false</example>
        public bool SiparisSil { get; set; }

        /// <summary>
        /// Döviz işlemlerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Doviz { get; set; }

        /// <summary>
        /// Terazi entegrasyonu erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Terazi { get; set; }

        /// <summary>
        /// Plasiyer modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Plasiyer { get; set; }

        /// <summary>
        /// Talep kayıtlarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool Talep { get; set; }
        
        /// <summary>
        /// Talep kaydı düzenleme izni
        /// </summary>
        /// <example>false</example>
        public bool TalepDuzenle { get; set; }
        
        /// <summary>
        /// Teklif kayıtlarını görüntüleme izni
        /// </summary>
        /// <example>true</example>
        public bool Teklif { get; set; }
        
        /// <summary>
        /// Teklif kaydı düzenleme izni
        /// </summary>
        /// <example>false</example>
        public bool TeklifDuzenle { get; set; }

        /// <summary>
        /// Yazar kasa işlemlerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool YazarKasa { get; set; }

        /// <summary>
        /// Ambar Giriş-Çıkış modülüne erişim izni
        /// </summary>
        /// <example>false</example>
        public bool AmbarGirisCikis { get; set; }

        /// <summary>
        /// Ana Üretim modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Uretim { get; set; }

        /// <summary>
        /// Üretim reçete kaydı yapma izni
        /// </summary>
        /// <example>true</example>
        public bool UretimReceteKaydi { get; set; }

        /// <summary>
        /// Serbest üretim sonuç kaydı yapma izni
        /// </summary>
        /// <example>true</example>
        public bool UretimSerbestUretimSonuKaydi { get; set; }

        /// <summary>
        /// Depo modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Depo { get; set; }

        /// <summary>
        /// Renk Beden modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool RenkBeden { get; set; }

        /// <summary>
        /// Taksit işlemlerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool Taksit { get; set; }
        
        /// <summary>
        /// PDA Restaurant endpointlerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool RestaurantPDA { get; set; }

        /// <summary>
        /// E-Fatura modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool EFatura { get; set; }

        /// <summary>
        /// E-Fatura içeri aktarma modülüne erişim izni
        /// </summary>
        /// <example>true</example>
        public bool EFaturaIceriAktarma { get; set; }

        /// <summary>
        /// E-Adisyon işlemlerine erişim izni
        /// </summary>
        /// <example>true</example>
        public bool EAdisyon { get; set; }
        
        /// <summary>
        /// Lisans yetki bilgilerini içeren LicensePermission nesnesi
        /// </summary>
        public LicensePermission Lisans { get; set; }
    }

    /// <summary>
    /// Lisans yetki bilgilerini içeren DTO sınıfı.
    /// Her alan boolean bir değer tutar ve lisansın ilgili modüllere erişim/izin durumunu belirler.
    /// </summary>
    public class LicensePermission
    {
        /// <summary>
        /// Stok modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Stok { get; set; }
        
        /// <summary>
        /// Sayım modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Sayim { get; set; }
        
        /// <summary>
        /// Etiket modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Etiket { get; set; }
        
        /// <summary>
        /// Seri modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Seri { get; set; }
        
        /// <summary>
        /// Depo modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Depo { get; set; }
        
        /// <summary>
        /// Cari modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Cari { get; set; }
        
        /// <summary>
        /// Kasa modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Kasa { get; set; }
        
        /// <summary>
        /// Fatura modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Fatura { get; set; }
        
        /// <summary>
        /// İrsaliye modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Irsaliye { get; set; }
        
        /// <summary>
        /// Hizmet modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Hizmet { get; set; }
        
        /// <summary>
        /// Çek/Senet modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool CekSenet { get; set; }
        
        /// <summary>
        /// Banka modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Banka { get; set; }
        
        /// <summary>
        /// Döviz modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Doviz { get; set; }
        
        /// <summary>
        /// Hızlı Satış modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool HizliSatis { get; set; }
        
        /// <summary>
        /// Restaurant modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Restaurant { get; set; }
        
        /// <summary>
        /// Servis modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Servis { get; set; }
        
        /// <summary>
        /// Sipariş modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Siparis { get; set; }
        
        /// <summary>
        /// Talep/Teklif modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool TalepTeklif { get; set; }
        
        /// <summary>
        /// Yazar Kasa modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool YazarKasa { get; set; }
        
        /// <summary>
        /// Üretim modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Uretim { get; set; }
        
        /// <summary>
        /// Yemeksepeti modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool YemekSepeti { get; set; }
        
        /// <summary>
        /// Getir Yemek modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool GetirYemek { get; set; }
        
        /// <summary>
        /// Trendyol Yemek modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool TrendyolYemek { get; set; }
        
        /// <summary>
        /// Renk Beden modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool RenkBeden { get; set; }
        
        /// <summary>
        /// Taksit modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool Taksit { get; set; }
        
        /// <summary>
        /// RestaurantPDA modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool RestaurantPDA { get; set; }
        
        /// <summary>
        /// E-Fatura modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool EFatura { get; set; }
        
        /// <summary>
        /// E-Fatura içeri aktarma modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool EFaturaIceriAktarma { get; set; }

        /// <summary>
        /// E-Adisyon modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool EAdisyon { get; set; }

        /// <summary>
        /// Mobil raporlama modülünün lisans durumu
        /// </summary>
        /// <example>true</example>
        public bool MobilRaporlama { get; set; }
    }
}
