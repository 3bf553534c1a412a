/*
 * Holds one nullable text setting, VarsayilanBanka; null means it is unset.
 */
namespace ZensaRo.Application.Models.Settings.Entity
{
    public class BankaAyar
    {
        public string? VarsayilanBanka { get; set; }
    }
}
