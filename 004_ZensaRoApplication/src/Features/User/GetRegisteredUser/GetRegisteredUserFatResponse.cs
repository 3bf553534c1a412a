using System.Collections.Generic;
using ZensaRo.Application.Models.User.Dtos;

namespace ZensaRo.Application.Features.User.GetRegisteredUser
{
    public class GetRegisteredUserFatResponse
    {
        public List<RegisteredUserFatDto> Data { get; set; }
    }
}
