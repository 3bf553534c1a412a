/*
 * Row under a non-nullable CariFirmaCalisanlariID with a nullable CariID and text fields;
 * CalisanEmailGonder and CalisanSmsGonder are bool?, so each can be true, false or unset.
 */
namespace ZensaRo.Application.Models.Customer.Entity;

public class CariFirmaCalisanlari
{
    public int CariFirmaCalisanlariID { get; set; }
    public int? CariID { get; set; }
    public string? CalisanAdSoyad { get; set; }
    public string? CalisanCepTelefonu { get; set; }
    public string? CalisanEMail { get; set; }
    public bool? CalisanEmailGonder { get; set; }
    public string? CalisanGorevi { get; set; }
    public string? CalisanDahili { get; set; }
    public bool? CalisanSmsGonder { get; set; }
}
