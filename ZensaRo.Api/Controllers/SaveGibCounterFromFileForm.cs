/*
 * Carries form-posted values, mostly strings that default to empty plus an optional uploaded
 * IFormFile and its name, with Id left at -1 when the client omits it.
 */
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Api.Controllers
{
    public class SaveGibCounterFromFileForm
    {
        public int Id { get; set; } = -1;

        public string SayacTipi { get; set; } = string.Empty;

        public string Seri { get; set; } = string.Empty;

        public string FaturaNo { get; set; } = string.Empty;

        public string Yil { get; set; } = string.Empty;

        public IFormFile? XsltFile { get; set; }

        public string? XsltDosyaAdi { get; set; }
    }
}
