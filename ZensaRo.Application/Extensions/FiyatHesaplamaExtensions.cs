/*
 * Static shortcuts that build a FiyatHesaplamaParametreleri from plain arguments and give it to a
 * new StokFiyatHesaplayici, returning its FiyatHesaplamaSonucu unchanged. Neither method keeps
 * state, so calls are independent.
 */
namespace ZensaRo.Application.Extensions
{
    /// <summary>
    /// Static extension methods for fast calculations
    /// Usage: FiyatHesaplamaExtensions.HizliHesapla(10, 100, 20)
    /// </summary>
    public static class FiyatHesaplamaExtensions
    {
        /// <summary>
        /// Hızlı hesaplama için static method
        /// </summary>
        public static FiyatHesaplamaSonucu HizliHesapla(
            decimal miktar,
            decimal birimFiyat,
            decimal kdvOrani,
            bool kdvDahil = true)
        {
            var hesaplayici = new StokFiyatHesaplayici();
            // Only quantity, unit price, VAT rate and the inclusive flag are set. Every other
            // parameter keeps whatever default FiyatHesaplamaParametreleri gives it, so any other
            // tax, currency or discount input comes from those defaults.
            var parametreler = new FiyatHesaplamaParametreleri
            {
                Miktar = miktar,
                BirimFiyat = birimFiyat,
                KdvOrani = kdvOrani,
                KdvDahil = kdvDahil
            };

            return hesaplayici.HesaplaFiyat(parametreler);
        }

        /// <summary>
        /// İskontolu hesaplama için static method
        /// </summary>
        public static FiyatHesaplamaSonucu IskontoliHesapla(
            decimal miktar,
            decimal birimFiyat,
            decimal kdvOrani,
            decimal iskonto1 = 0,
            decimal iskonto2 = 0,
            bool kdvDahil = true)
        {
            var hesaplayici = new StokFiyatHesaplayici();
            // Only the first two discount rates are exposed here. IskontoOrani3 through
            // IskontoOrani6 keep their defaults, and kdvDahil again defaults to true when omitted.
            var parametreler = new FiyatHesaplamaParametreleri
            {
                Miktar = miktar,
                BirimFiyat = birimFiyat,
                KdvOrani = kdvOrani,
                KdvDahil = kdvDahil,
                IskontoOrani1 = iskonto1,
                IskontoOrani2 = iskonto2
            };

            return hesaplayici.HesaplaFiyat(parametreler);
        }
    }
}
