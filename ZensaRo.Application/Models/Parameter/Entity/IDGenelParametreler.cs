/*
 * Carries company-wide switches, one colour string per document kind, and electronic-document
 * settings as a single set of auto-properties. It has no logic or validation, so booleans start
 * false and strings start null until a caller fills them.
 */
namespace ZensaRo.Application.Models.Parameter.Entity
{
    public class IDGenelParametreler
    {
        public bool StokRehberdeFiyatGoster { get; set; }
        public bool PlasiyerUygulamasi { get; set; }
        public bool Yenilikler { get; set; }
        public bool HizliSatisKilitEkraniKullan { get; set; }
        public bool DovizHareketineIsle { get; set; }
        public bool DovizKullan { get; set; }
        public bool DepoKullan { get; set; }
        public bool AnlikAramaCari { get; set; }
        public bool AnlikAramaStok { get; set; }
        /// <summary>
        /// Each Renk value is a free string for one document kind, and nothing here checks its
        /// format.
        /// </summary>
        public string RenkSiparis { get; set; }
        public string RenkTalep { get; set; }
        public string RenkIrsaliye { get; set; }
        public string RenkFatura { get; set; }
        public string RenkIade { get; set; }
        public string RenkKonsinye { get; set; }
        public string RenkProforma { get; set; }
        public string RenkHizliSatis { get; set; }
        public string RenkRestaurant { get; set; }
        public bool GeciciBelgeKaydi { get; set; }
        public string IkinciVeritabani { get; set; }
        public bool CepRaporlamaKullan { get; set; }
        /// <summary>
        /// The e-document login, environment and series values are plain strings, stored and
        /// returned exactly as set.
        /// </summary>
        public string EFaturaKullaniciAdi { get; set; }
        public string EFaturaKullaniciSifre { get; set; }
        public string EFaturaOrtam { get; set; }
        public string EIrsaliyeOrtam { get; set; }
        public bool EFaturaKullan { get; set; }
        public bool InteraktifKullan { get; set; }
        public bool EIrsaliyeKullan { get; set; }
        public bool EAdisyonKullan { get; set; }
        public bool EFaturaOtomatikGirisYap { get; set; }
        public string VarsayilanEFaturaSeri { get; set; }
        public string VarsayilanEArsivSeri { get; set; }
        public string VarsayilanEIrsaliyeSeri { get; set; }
        public bool EFaturaNotKisminaCariBakiyeEkle { get; set; }
    }
}
