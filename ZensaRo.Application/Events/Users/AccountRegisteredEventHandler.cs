/*
 * MediatR notification handler for AccountRegisteredEvent that only writes one Information log
 * entry, carrying the account id as the structured AccountId property, then returns an already
 * completed task.
 */
using ZensaRo.Domain.Events.Accounts;

using MediatR;
using Microsoft.Extensions.Logging;

namespace ZensaRo.Application.Events.Users;

public class AccountRegisteredEventHandler : INotificationHandler<AccountRegisteredEvent>
{
    private readonly ILogger<AccountRegisteredEventHandler> _logger;

    public AccountRegisteredEventHandler(ILogger<AccountRegisteredEventHandler> logger)
    {
        _logger = logger;
    }

    public Task Handle(AccountRegisteredEvent notification, CancellationToken cancellationToken)
    {
        _logger.LogInformation("Account {AccountId} registered", notification.Account.AccountId);
        
        return Task.CompletedTask;
    }
}
