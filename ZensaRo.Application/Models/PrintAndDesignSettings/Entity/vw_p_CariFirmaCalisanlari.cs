/*
 * Represents one row of a customer staff view, linked to vw_p_Cariler through the shared CariID,
 * with contact data and two nullable flags for e-mail and SMS sending.
 */
namespace ZensaRo.Application.Models.PrintAndDesignSettings.Entity;

public class vw_p_CariFirmaCalisanlari
{
    public int? CariFirmaCalisanlariID { get; set; }
    public int? CariID { get; set; }
    public string? CalisanAdSoyad { get; set; }
    public string? CalisanCepTelefonu { get; set; }
    public string? CalisanEMail { get; set; }
    public bool? CalisanEmailGonder { get; set; }
    public string? CalisanGorevi { get; set; }
    public string? CalisanDahili { get; set; }
    public bool? CalisanSmsGonder { get; set; }
}
