/*
 * Three balance shapes, all with nullable fields: CariBakiye holds only Bakiye;
 * CariBakiyeProcedure adds a Sira number, ParaBirimi, ParaCinsi, Borc, Alacak, BorcAlacakBilgi,
 * Kur and TL; CariBakiyesiNakit adds Birim, BAS and Devir. None of them derives Bakiye from Borc
 * and Alacak.
 */
namespace ZensaRo.Application.Models.Customer.Entity;

public class CariBakiye
{
    public decimal? Bakiye { get; set; }
}

public class CariBakiyeProcedure
{
    public int? Sira { get; set; }
    public string? ParaBirimi { get; set; }
    public string? ParaCinsi { get; set; }
    public decimal? Borc { get; set; }
    public decimal? Alacak { get; set; }
    public decimal? Bakiye { get; set; }
    public string? BorcAlacakBilgi { get; set; }
    public decimal? Kur { get; set; }
    public decimal? TL { get; set; }
}

public class CariBakiyesiNakit
{
    public string? Birim { get; set; }
    public string? BAS { get; set; }
    public decimal? Borc { get; set; }
    public decimal? Alacak { get; set; }
    public decimal? Bakiye { get; set; }
    public decimal? Devir { get; set; }
}
