namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Holds five nullable switches for the electronic document types. Null is distinct from false,
    /// so readers must decide how to treat an unset switch.
    /// </summary>
    public class EFaturaAyar
    {
        public bool? EFaturaKullan { get; set; }

        public bool? InteraktifKullan { get; set; }

        public bool? EIrsaliyeKullan { get; set; }

        public bool? EAdisyonKullan { get; set; }

        public bool? GonderilmisEBelgeDuzenlemeYapilsin { get; set; }
    }
}
