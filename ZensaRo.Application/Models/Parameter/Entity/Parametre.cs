/*
 * One stored parameter row: a name, its value kept as text, its module, and a nullable ID and
 * record time.
 */
using System;

namespace ZensaRo.Application.Models.Parameter.Entity
{
    public class Parametre
    {
        public int? ParametreID { get; set; }
        public string ParametreAdi { get; set; }
        public string Deger { get; set; }
        public string Modul { get; set; }
        public DateTime? KayitZamani { get; set; }
    }

}
