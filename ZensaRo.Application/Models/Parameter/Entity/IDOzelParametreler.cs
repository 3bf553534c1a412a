/*
 * Holds per-company options: an untyped Genel value plus two flags backed by private fields
 * through pass-through accessors.
 */
using System;

namespace ZensaRo.Application.Models.Parameter.Entity
{
    public class IDOzelParametreler
    {
        private bool _SonSatisFiyatiniGetir;
        private bool _TeslimCarideAltCarileriGetir;
        /// <summary>
        /// Typed as Object, so any value fits, and readers must cast or inspect it before use.
        /// </summary>
        public Object Genel { get; set; }
        public bool SonSatisFiyatiniGetir { get => _SonSatisFiyatiniGetir; set { _SonSatisFiyatiniGetir = value; } }
        public bool TeslimCarideAltCarileriGetir { get => _TeslimCarideAltCarileriGetir; set { _TeslimCarideAltCarileriGetir = value; } }

    }
}
