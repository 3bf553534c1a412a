/*
 * Builds the permission and license view used for access checks. GetUserPermissions reads the
 * user's rows from Yetkilendirme and turns them into the bool flags of UserPermissionDto by
 * reflection. It then attaches the result of GetLicensePermissions. GetLicensePermissions and
 * GetRolesByLicensePermissions both read the Lisans rows whose Deger2 is "Y" and decrypt each code
 * and value with Crypto.SifreyiCozAES. They then map the known codes onto LicensePermission flags
 * or onto role names. GetAdminPermissions reads no data and returns a fixed set of flags.
 */
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Persistence;
using ZensaRo.Infrastructure.Security;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Interfaces;

namespace ZensaRo.Application.Services
{
    /// <summary>
    /// Keeps no state other than the context, so every call reads the current database rows and
    /// nothing is cached between calls.
    /// </summary>
    public class AuthService : IAuthService
    {
        /// <summary>
        /// The three query methods all share this context. Within each method the queries run one
        /// after another, so this context never has two queries in flight at the same time.
        /// </summary>
        private readonly FlapDbContext _context;

        public AuthService(FlapDbContext context) { _context = context; }

        /// <summary>
        /// Returns a task that has already finished and does not touch the database, so these flags
        /// do not depend on any stored right or license row.
        /// </summary>
        public Task<UserPermissionDto> GetAdminPermissions()
        {
            // Most flags here are true. These are false: AyarlarOzelRaporlar,
            // PDASadeceKendiMasalaraMudehaleEt, and every Restaurant-prefixed flag listed after
            // Restaurant itself (YemekSepeti and GetirYemek are true). Lisans and any property not
            // named here keep the DTO's own defaults.
            return Task.FromResult(new UserPermissionDto
            {
                AyarlarAktarimlar = true,
                AyarlarGenelAyarlar = true,
                AyarlarOzelAlan = true,
                AyarlarOzelRaporlar = false,
                Ayarlar = true,
                BankaHareketiGor = true,
                BankaHareketiKaydet = true,
                BankaHareketiSil = true,
                BankaHareketi = true,
                BankaTanimlamaGor = true,
                BankaTanimlamaKaydet = true,
                BankaTanimlamaSil = true,
                BankaTanimlama = true,
                BankaHavaleEftGor = true,
                BankaHavaleEftKaydet = true,
                BankaHavaleEftSil = true,
                BankaHavaleEft = true,
                BankaRapor = true,
                Banka = true,
                CariHareketGor = true,
                CariHareketKaydet = true,
                CariHareketSil = true,
                CariHareket = true,
                CariKartGor = true,
                CariKartKaydet = true,
                CariKartSil = true,
                CariKart = true,
                CariVirman = true,
                CariRapor = true,
                Cari = true,
                CekSenet = true,
                AlisFaturasiGor = true,
                AlisFaturasiKaydet = true,
                AlisFaturasiDuzenle = true,
                AlisFaturasiSil = true,
                AlisFaturasi = true,
                AlisIrsaliyesiGor = true,
                AlisIrsaliyesiKaydet = true,
                AlisIrsaliyesiDuzenle = true,
                AlisIrsaliyesiSil = true,
                AlisIrsaliyesi = true,
                MasrafFisiGor = true,
                MasrafFisiKaydet = true,
                MasrafFisiDuzenle = true,
                MasrafFisiSil = true,
                MasrafFisi = true,
                FaturaRapor = true,
                SatisFaturasiGor = true,
                SatisFaturasiKaydet = true,
                SatisFaturasiDuzenle = true,
                SatisFaturasiSil = true,
                SatisFaturasi = true,
                SatisIrsaliyesiGor = true,
                SatisIrsaliyesiKaydet = true,
                SatisIrsaliyesiDuzenle = true,
                SatisIrsaliyesiSil = true,
                SatisIrsaliyesi = true,
                Fatura = true,
                KasaHareketiGor = true,
                KasaHareketiKaydet = true,
                KasaHareketiSil = true,
                KasaHareketi = true,
                KasaTanimlamaGor = true,
                KasaTanimlamaKaydet = true,
                KasaTanimlamaSil = true,
                KasaTanimlama = true,
                KasaTransferiGor = true,
                KasaTransferiKaydet = true,
                KasaTransferiSil = true,
                KasaTransferi = true,
                KasaRapor = true,
                Kasa = true,
                RandevuGor = true,
                RandevuKaydet = true,
                RandevuDuzenle = true,
                RandevuSil = true,
                Randevu = true,
                ServisGor = true,
                ServisKaydet = true,
                ServisDuzenle = true,
                ServisSil = true,
                Servis = true,
                StokHizmetKartiGor = true,
                StokHizmetKartiKaydet = true,
                StokHizmetKartiSil = true,
                StokHizmetKarti = true,
                StokRapor = true,
                StokStokBirlestirme = true,
                StokStokEtiketBasimi = true,
                StokStokHareketiGor = true,
                StokStokHareketiKaydet = true,
                StokStokHareketiSil = true,
                StokStokHareketi = true,
                StokStokKartiGor = true,
                StokStokKartiKaydet = true,
                StokStokKartiSil = true,
                StokStokKarti = true,
                StokStokSayim = true,
                StokStokFiyatListesi = true,
                Stok = true,
                HizliSatis = true,
                Restaurant = true,
                RestaurantIkramYapamasin = false,
                RestaurantIndirimYapamasin = false,
                RestaurantHesapKapatamasin = false,
                RestaurantFiyatDegisikligiYapamasin = false,
                RestaurantMiktarAzaltamasin = false,
                RestaurantUrunIptalEdemesin = false,
                RestaurantSatisIptalEdemesin = false,
                RestaurantMasaAktaramasin = false,
                RestaurantTumFisleriGoremesin = false,
                RestaurantAyarlariGoremesin = false,
                RestaurantGarsonEkraniKullan = false,
                RestaurantMutfakYazdirilanUrunIptalEdilmesin = false,
                YemekSepeti = true,
                GetirYemek = true,
                RestaurantGunSonuRaporunuGoremesin = false,
                RestaurantNakitFisGoremesin = false,
                RestaurantFiyatGormesin = false,
                RestaurantIptalEdilenUrunGeriAlinamasin = false,
                PDASadeceKendiMasalaraMudehaleEt = false,
                Siparis = true,
                SiparisGor = true,
                SiparisKaydet = true,
                SiparisSil = true,
                SiparisDuzenle = true,
                Doviz = true,
                Terazi = true,
                Plasiyer = true,
                Talep = true,
                TalepDuzenle = true,
                Teklif = true,
                TeklifDuzenle = true,
                YazarKasa = true,
                Uretim = true,
                UretimReceteKaydi = true,
                UretimSerbestUretimSonuKaydi = true,
                AmbarGirisCikis = true,
                Depo = true,
                CariPersonelHareketleri = true,
                HizliSatisRaporYetkisi = true,
                HizliSatisIkramGormesin = true,
                HizliSatisAyarlarYetkisi = true,
                HizliSatisIslemlerYetkisi = true,
                HizliSatisSatislarGormesin = true,
                HizliSatisFiyatYetkisi = true,
                HizliSatisIskontoYetkisi = true,
                HizliSatisSonFaturayiGeriAl = true,
                HizliSatisIptalYetkisi = true,
                HizliSatisFiyatSecimiYetkisi = true,
                HizliSatisMiktarYetkisi = true,
                Taksit = true,
                RenkBeden = true
            });
        }

        /// <summary>
        /// Sets each writable bool property of UserPermissionDto to the user's stored right for the
        /// module of the same name, then adds the license flags. A row counts only if both company
        /// and user match it. A user with no rows gets every such flag false but still receives the
        /// license flags.
        /// </summary>
        public async Task<UserPermissionDto> GetUserPermissions(string companyName, string userName)
        {
            // Reads only the module name and its bool right. EF Core sends this filter to the
            // database, so the database decides how letter case is compared in Sirket and
            // Kullanici.
            var permissions = await _context.Yetkilendirme
                .Where(w => w.Sirket == companyName && w.Kullanici == userName)
                .Select(s => new  { s.Modul, s.Yetki  })
                .ToListAsync();
            // Starts from a new DTO. The loop below overwrites every plain bool property, so the
            // starting values matter only for properties the loop skips, such as Lisans.
            var dto = new UserPermissionDto();

            // Yalnızca bool tipindeki property'ler
            var boolProps = typeof(UserPermissionDto)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.PropertyType == typeof(bool) && p.CanWrite)
                .ToDictionary(
                    p => p.Name,
                    p => p,
                    StringComparer.OrdinalIgnoreCase);

            // Keys are compared without regard to case, the same way as the property lookup above.
            // ToDictionary throws ArgumentException when two rows have the same Modul, including
            // names that differ only in case, and ArgumentNullException when a Modul is null. Each
            // module must therefore appear at most once among the user's rows.
            var jsonDict = permissions.ToDictionary(
                p => p.Modul,
                p => p.Yetki,
                StringComparer.OrdinalIgnoreCase);

            // Loops over the DTO's properties rather than the stored rows. Rows whose Modul
            // matches no property are ignored, and properties with no row still get a value. Only
            // properties of exact type bool that have a setter are in boolProps, so bool?
            // properties are never touched.
            foreach (var kv in boolProps)
            {
                var key = kv.Key;
                var prop = kv.Value;

                // True only when a row exists and its Yetki is true. Example: rows ("stok", true)
                // and ("Cari", false) give Stok true and Cari false, and Banka is false because it
                // has no row.
                bool value = jsonDict.TryGetValue(key, out var val) && val;
                // The value is set by reflection, so renaming a DTO property changes which stored
                // Modul value it reads, and the compiler will not flag it.
                prop.SetValue(dto, value);
            }

            // Waits on the license lookup through .Result. The permission query has already
            // finished by this point, so the shared context runs the two queries one after the
            // other.
            var license = GetLicensePermissions().Result;

            // Lisans is not a bool, so the loop above leaves it alone and it is assigned only
            // here.
            dto.Lisans = license;

            return dto;
        }

        /// <summary>
        /// Builds a LicensePermission from the Lisans rows whose Deger2 is "Y"; other rows have no
        /// effect. A flag whose code appears in no usable row keeps LicensePermission's own
        /// default.
        /// </summary>
        public async Task<LicensePermission> GetLicensePermissions()
        {
            // İlgili lisansları çek
            const string wanted = "Y";
            // The "Y" filter runs in the database and no ordering is applied. If two rows decrypt
            // to the same code, the row read last sets the flag, and this query does not fix which
            // row that is.
            var list = await _context.Lisans
                .Where(w => w.Deger2 == wanted)
                .ToListAsync();

            var result = new LicensePermission();

            foreach (var lic in list)
            {
                // Kod is decrypted with "Modul" and Deger with "Yetki".
                // GetRolesByLicensePermissions uses the same pairing, and the two must stay alike
                // so that both methods read each row the same way.
                string kod = Crypto.SifreyiCozAES(lic.Kod, "Modul");
                string deger = Crypto.SifreyiCozAES(lic.Deger, "Yetki");
                // A row whose code or value comes back null or empty is skipped, so it grants
                // nothing and the loop carries on.
                if (string.IsNullOrEmpty(kod) || string.IsNullOrEmpty(deger))
                    continue;

                // A C# switch compares strings ordinally and with case, so a decrypted code must
                // match a label exactly. The same code-to-name table appears in
                // GetRolesByLicensePermissions, and any new code has to be added in both places.
                switch (kod)
                {
                    // Stok
                    case "V3M004":
                        // Convert.ToBoolean on a string accepts "True" or "False" in any letter
                        // case, with surrounding whitespace allowed. Any other text, such as "1"
                        // or "Y", throws FormatException, which ends the whole call with no
                        // result.
                        result.Stok = Convert.ToBoolean(deger);
                        break;
                    // Sayım
                    case "V3M014":
                        result.Sayim = Convert.ToBoolean(deger);
                        break;
                    // Stok Etiket
                    case "V3M013":
                        result.Etiket = Convert.ToBoolean(deger);
                        break;
                    // Seri/Lot
                    case "V3M017":
                        result.Seri = Convert.ToBoolean(deger);
                        break;
                    // Depo
                    case "V3M010":
                        result.Depo = Convert.ToBoolean(deger);
                        break;
                    // Cari
                    case "V3M003":
                        result.Cari = Convert.ToBoolean(deger);
                        break;
                    // Kasa
                    case "V3M001":
                        result.Kasa = Convert.ToBoolean(deger);
                        break;
                    // Fatura
                    case "V3M002":
                        result.Fatura = Convert.ToBoolean(deger);
                        break;
                    // İrsaliye
                    case "V3M007":
                        result.Irsaliye = Convert.ToBoolean(deger);
                        break;
                    // Hizmet Kartı
                    case "V3M030":
                        result.Hizmet = Convert.ToBoolean(deger);
                        break;
                    // Çek/Senet
                    case "V3M006":
                        result.CekSenet = Convert.ToBoolean(deger);
                        break;
                    // Banka
                    case "V3M005":
                        result.Banka = Convert.ToBoolean(deger);
                        break;
                    // Döviz
                    case "V3M011":
                        result.Doviz = Convert.ToBoolean(deger);
                        break;
                    // Hızlı Satış
                    case "V3M012":
                        result.HizliSatis = Convert.ToBoolean(deger);
                        break;
                    // Restaurant
                    case "V3M018":
                        result.Restaurant = Convert.ToBoolean(deger);
                        break;
                    // Servis
                    case "V3M019":
                        result.Servis = Convert.ToBoolean(deger);
                        break;
                    // Sipariş
                    case "V3M009":
                        result.Siparis = Convert.ToBoolean(deger);
                        break;
                    // Talep/Teklif
                    case "V3M008":
                        result.TalepTeklif = Convert.ToBoolean(deger);
                        break;
                    // Yazar Kasa
                    case "V3M015":
                        result.YazarKasa = Convert.ToBoolean(deger);
                        break;
                    // Üretim
                    case "V3M021":
                        result.Uretim = Convert.ToBoolean(deger);
                        break;
                    // Yemek Sepeti
                    case "V3M026":
                        result.YemekSepeti = Convert.ToBoolean(deger);
                        break;
                    case "V3M020":
                        result.RestaurantPDA = Convert.ToBoolean(deger);
                        break;
                    case "V3M032":
                        result.RenkBeden = Convert.ToBoolean(deger);
                        break;
                    case "V3M036":
                        result.Taksit = Convert.ToBoolean(deger);
                        break;
                    case "V3M040":
                        result.EFatura = Convert.ToBoolean(deger);
                        break;
                    // GetirYemek
                    case "V3M041":
                        result.GetirYemek = Convert.ToBoolean(deger);
                        break;
                    // TrendyolYemek
                    case "V3M042":
                        result.TrendyolYemek = Convert.ToBoolean(deger);
                        break;
                    case "V3M043":
                        result.EFaturaIceriAktarma = Convert.ToBoolean(deger);
                        break;
                    case "V3M047":
                        result.EAdisyon = Convert.ToBoolean(deger);
                        break;
                    case "FM046":
                        result.MobilRaporlama = Convert.ToBoolean(deger);
                        break;
                    // Codes not in the table change no flag, and the loop moves on to the next
                    // row.
                    default:
                        // tanımı olmayan lisans kodu, atla
                        break;
                }
            }

            // Always returns an object, even when no row matched, so callers never receive null
            // from this method.
            return result;
        }

        /// <summary>
        /// Returns the names of licensed modules whose decrypted value is true, using the same
        /// filter and decryption as GetLicensePermissions. Each name equals the LicensePermission
        /// property that the same code sets. The list therefore names the flags that a matching row
        /// there would set to true.
        /// </summary>
        public async Task<List<string>> GetRolesByLicensePermissions()
        {
            // İlgili lisansları çek
            const string wanted = "Y";
            var list = await _context.Lisans
                .Where(w => w.Deger2 == wanted)
                .ToListAsync();

            // An empty list means no usable row granted a module. A value of false adds nothing,
            // so a false entry and a missing entry look the same here.
            var result = new List<string>();

            // The order of the rows sets the order of the list. A code granted by two rows is
            // added twice, because nothing removes duplicates.
            foreach (var lic in list)
            {
                // Decrypted exactly as in GetLicensePermissions, so both methods agree on which
                // rows count.
                string kod = Crypto.SifreyiCozAES(lic.Kod, "Modul");
                string deger = Crypto.SifreyiCozAES(lic.Deger, "Yetki");
                if (string.IsNullOrEmpty(kod) || string.IsNullOrEmpty(deger))
                    continue;

                // This is the same code table as in GetLicensePermissions. A code added there must
                // also be added here before it can appear as a role.
                switch (kod)
                {
                    // Stok
                    case "V3M004":
                        // Parsed as in GetLicensePermissions: "true" in any case adds the name and
                        // "false" adds nothing. Any other text throws FormatException, and no list
                        // is returned.
                        if (Convert.ToBoolean(deger))
                            result.Add("Stok");
                        break;
                    // Sayım
                    case "V3M014":
                        if (Convert.ToBoolean(deger))
                            result.Add("Sayim");
                        break;
                    // Stok Etiket
                    case "V3M013":
                        if (Convert.ToBoolean(deger))
                            result.Add("Etiket");
                        break;
                    // Seri/Lot
                    case "V3M017":
                        if (Convert.ToBoolean(deger))
                            result.Add("Seri");
                        break;
                    // Depo
                    case "V3M010":
                        if (Convert.ToBoolean(deger))
                            result.Add("Depo");
                        break;
                    // Cari
                    case "V3M003":
                        if (Convert.ToBoolean(deger))
                            result.Add("Cari");
                        break;
                    // Kasa
                    case "V3M001":
                        if (Convert.ToBoolean(deger))
                            result.Add("Kasa");
                        break;
                    // Fatura
                    case "V3M002":
                        if (Convert.ToBoolean(deger))
                            result.Add("Fatura");
                        break;
                    // İrsaliye
                    case "V3M007":
                        if (Convert.ToBoolean(deger))
                            result.Add("Irsaliye");
                        break;
                    // Hizmet Kartı
                    case "V3M030":
                        if (Convert.ToBoolean(deger))
                            result.Add("Hizmet");
                        break;
                    // Çek/Senet
                    case "V3M006":
                        if (Convert.ToBoolean(deger))
                            result.Add("CekSenet");
                        break;
                    // Banka
                    case "V3M005":
                        if (Convert.ToBoolean(deger))
                            result.Add("Banka");
                        break;
                    // Döviz
                    case "V3M011":
                        if (Convert.ToBoolean(deger))
                            result.Add("Doviz");
                        break;
                    // Hızlı Satış
                    case "V3M012":
                        if (Convert.ToBoolean(deger))
                            result.Add("HizliSatis");
                        break;
                    // Restaurant
                    case "V3M018":
                        if (Convert.ToBoolean(deger))
                            result.Add("Restaurant");
                        break;
                    // Servis
                    case "V3M019":
                        if (Convert.ToBoolean(deger))
                            result.Add("Servis");
                        break;
                    // Sipariş
                    case "V3M009":
                        if (Convert.ToBoolean(deger))
                            result.Add("Siparis");
                        break;
                    // Talep/Teklif
                    case "V3M008":
                        if (Convert.ToBoolean(deger))
                            result.Add("TalepTeklif");
                        break;
                    // Yazar Kasa
                    case "V3M015":
                        if (Convert.ToBoolean(deger))
                            result.Add("YazarKasa");
                        break;
                    // Üretim
                    case "V3M021":
                        if (Convert.ToBoolean(deger))
                            result.Add("Uretim");
                        break;
                    // Yemek Sepeti
                    case "V3M026":
                        if (Convert.ToBoolean(deger))
                            result.Add("YemekSepeti");
                        break;
                    case "V3M020":
                        if (Convert.ToBoolean(deger))
                            result.Add("RestaurantPDA");
                        break;
                    case "V3M032":
                        if (Convert.ToBoolean(deger))
                            result.Add("RenkBeden");
                        break;
                    case "V3M036":
                        if (Convert.ToBoolean(deger))
                            result.Add("Taksit");
                        break;
                    case "V3M040":
                        if (Convert.ToBoolean(deger))
                            result.Add("EFatura");
                        break;
                    // GetirYemek
                    case "V3M041":
                        if (Convert.ToBoolean(deger))
                            result.Add("GetirYemek");
                        break;
                    // TrendyolYemek
                    case "V3M042":
                        if (Convert.ToBoolean(deger))
                            result.Add("TrendyolYemek");
                        break;
                    case "V3M043":
                        if (Convert.ToBoolean(deger))
                            result.Add("EFaturaIceriAktarma");
                        break;
                    case "V3M047":
                        if (Convert.ToBoolean(deger))
                            result.Add("EAdisyon");
                        break;
                    case "FM046":
                        if (Convert.ToBoolean(deger))
                            result.Add("MobilRaporlama");
                        break;
                    // Codes outside the table add no role.
                    default:
                        // tanımı olmayan lisans kodu, atla
                        break;
                }
            }

            return result;
        }
    }
}
