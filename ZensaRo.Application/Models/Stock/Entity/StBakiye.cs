/*
 * Pairs StokKod, StokIsim and Bakiye with a StBakiyeSeri list that stays null until it is
 * assigned.
 */
using System.Collections.Generic;

namespace ZensaRo.Application.Models.Stock.Entity
{
    public class StBakiye
    {
        public string? StokKod { get; set; }
        public string? StokIsim { get; set; }
        public decimal? Bakiye { get; set; }

        public List<StBakiyeSeri>? StBakiyeSeri { get; set; }
    }
}
