/*
 * Declares the FluentValidation validator for delete-design requests; its constructor defines no
 * rules.
 */
using ZensaRo.Domain.Repositories;
using FluentValidation;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.DeleteDesignSettings
{
    public class DeleteDesignSettingsRequestValidator : AbstractValidator<DeleteDesignSettingsRequest>
    {
        public DeleteDesignSettingsRequestValidator()
        {

        }
    }
}
