/*
 * Picks one default print design from a list by ranking four keys in turn: default and visible
 * together, then default, then visible, then ID.
 */
using System.Collections.Generic;
using System.Linq;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

#nullable enable
namespace ZensaRo.Application.Services
{
    /// <summary>
    /// Varsayılan dizayn seçim politikası (telefon vs çok yön destekleyici):
    /// Görünüm=True & Varsayilan=True -> EN İYİ
    /// else Varsayilan=True          -> fallback
    /// else Görünüm=True             -> fallback
    /// else                          -> en büyük ID
    /// 
    /// Tie-breakers: (Varsayilan->1, Görünüm->1, ID->büyük)
    /// </summary>
    public static class DesignSelectionService
    {
        /// <summary>
        /// Treats null as false, so an unset flag never wins a ranking step.
        /// </summary>
        private static bool IsTrue(bool? v) => v == true;

        /// <summary>
        /// Akış:
        /// 1) Görünüm=True && Varsayilan=True -> EN İYİ
        /// 2) değilse Varsayilan=True        -> fallback
        /// 3) değilse Görünüm=True           -> fallback
        /// 4) değilse                        -> en büyük ID
        /// </summary>
        public static Dizaynlar? GetDefaultDesign(IEnumerable<Dizaynlar> designs)
        {
            // A null list, an empty list, or a list holding only nulls returns null.
            if (designs is null) return null;

            var list = designs.Where(d => d is not null).ToList();
            if (list.Count == 0) return null;

            // A descending sort on bool puts true first, and a null ID counts as 0. Designs that
            // tie on every key keep their input order, so the first of them wins. Example: A
            // (Varsayilan true, ID 5) beats B (Gorunum true, ID 9).
            return list
                .OrderByDescending(d => IsTrue(d.Varsayilan) && IsTrue(d.Gorunum)) // 1) Hem Varsayılan hem Görünüm
                .ThenByDescending(d => IsTrue(d.Varsayilan))   // 2) Varsayılan
                .ThenByDescending(d => IsTrue(d.Gorunum))      // 3) Görünüm
                .ThenByDescending(d => d.ID ?? 0)              // 4) ID
                .FirstOrDefault();
        }

    }
}
