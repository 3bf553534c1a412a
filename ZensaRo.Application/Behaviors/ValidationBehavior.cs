/*
 * Runs all FluentValidation validators registered for the request type before the handler, and
 * stops the request with a ValidationException when any rule fails.
 */
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Behaviors;

public class ValidationBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse>
{
    private readonly IEnumerable<IValidator<TRequest>> _validators;

    public ValidationBehavior(IEnumerable<IValidator<TRequest>> validators)
    {
        _validators = validators;
    }

    public Task<TResponse> Handle(TRequest request, RequestHandlerDelegate<TResponse> next, CancellationToken cancellationToken)
    {
        var context = new ValidationContext<TRequest>(request);

        // Every validator runs synchronously on one shared context and all their errors are
        // merged, so the exception carries every failure at once. With no validators the list is
        // empty and the request passes.
        List<FluentValidation.Results.ValidationFailure> failures = _validators
            .Select(x => x.Validate(context))
            .SelectMany(x => x.Errors)
            .Where(x => x != null)
            .ToList();

        if (failures.Any())
            throw new FluentValidation.ValidationException(failures);

        return next();
    }
}
