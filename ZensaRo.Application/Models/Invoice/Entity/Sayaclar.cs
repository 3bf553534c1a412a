/*
 * One counter row: a nullable SayacID plus the BELGENO, TIP and SERI strings, held as stored.
 */
namespace ZensaRo.Application.Models.Invoice.Entity
{
    public class Sayaclar
    {
        public int? SayacID { get; set; }
        public string BELGENO { get; set; }
        public string TIP { get; set; }
        public string SERI { get; set; }
    }
}
