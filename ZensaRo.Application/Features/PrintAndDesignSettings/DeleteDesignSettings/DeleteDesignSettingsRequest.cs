/*
 * Asks for deletion of one design by ID. It is marked required both for model validation and at
 * object construction.
 */
using ZensaRo.Application.Models;

using MediatR;

using Swashbuckle.AspNetCore.Annotations;

using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.DeleteDesignSettings
{
    public class DeleteDesignSettingsRequest : IRequest<Response<DeleteDesignSettingsResponse>>
    {
        [Required]
        [SwaggerSchema("DizaynID'si (zorunlu)", Nullable = true)]
        public required long? DesignID { get; set; }
    }
}
