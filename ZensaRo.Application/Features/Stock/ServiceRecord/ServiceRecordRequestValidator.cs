/*
 * Holds no rules, so FluentValidation accepts every service record request as sent.
 */
using FluentValidation;

namespace ZensaRo.Application.Features.Stock.ServiceRecord
{
    public class ServiceRecordRequestValidator : AbstractValidator<ServiceRecordRequest>
    {
        public ServiceRecordRequestValidator()
        {

        }
    }
}
