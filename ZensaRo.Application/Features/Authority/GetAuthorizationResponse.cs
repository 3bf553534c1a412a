/*
 * Holds the permission records found by the authorization query; the handler fills it with at
 * least one item.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.Authority
{
    public class GetAuthorizationResponse
    {
        public List<AuthorizationDto> Data { get; set; }
    }
}
