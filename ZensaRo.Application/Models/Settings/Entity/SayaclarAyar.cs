namespace ZensaRo.Application.Models.Settings.Entity
{
    /// <summary>
    /// Carries one counter row: SayacID plus BELGENO, TIP and SERI as nullable text. Nothing here
    /// increments or formats the number.
    /// </summary>
    public class SayaclarAyar
    {
        public int? SayacID { get; set; }
        public string? BELGENO { get; set; }
        public string? TIP { get; set; }
        public string? SERI { get; set; }
    }
}
