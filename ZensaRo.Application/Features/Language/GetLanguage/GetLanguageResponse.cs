/*
 * Holds the list of translated texts that the language handler returns on success.
 */
using ZensaRo.Application.Models.Language.Dtos;

namespace ZensaRo.Application.Features.Language.GetLanguage {
  public class GetLanguageResponse {
    public List<Languages> Data { get; set; }
  }
}
