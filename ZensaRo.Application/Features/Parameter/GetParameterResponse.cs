/*
 * Holds the mapped parameter list that the handler returns on success.
 */
using ZensaRo.Application.Models.Parameter.Dtos;

namespace ZensaRo.Application.Features.Parameter {
  public class GetParameterResponse {
    public List<ParameterDto> Data { get; set; }
  }
}
