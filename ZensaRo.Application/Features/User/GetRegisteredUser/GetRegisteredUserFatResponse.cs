/*
 * Holds the name and username list the handler builds from the procedure rows.
 */
using ZensaRo.Domain.Entities.Settings;
using System.Collections.Generic;
namespace ZensaRo.Application.Features.User.GetRegisteredUser
{
    public class GetRegisteredUserFatResponse
    {
        public List<RegisteredUserFatDto> Data { get; set; }
    }
}
