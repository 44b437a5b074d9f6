/*
 * Logs exceptions that a Fluxor store reports as unhandled, at Error level with the exception
 * attached. Each store initialized with this middleware gets the handler and is remembered, so
 * Dispose can detach the handler from every one of them.
 */
using System;
using System.Collections.Generic;
using Fluxor;
using Microsoft.Extensions.Logging;

namespace DorvoVan.UI.State.Infrastructure.Middleware;

public class UnhandledExceptionMiddleware : Fluxor.Middleware, IDisposable
{
    private readonly ILogger _logger;
    private readonly IList<IStore> _stores;

    public UnhandledExceptionMiddleware(ILogger<UnhandledExceptionMiddleware> logger)
    {
        // A null logger fails here at construction rather than at the first unhandled exception.
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _stores = new List<IStore>();
    }

    public override async System.Threading.Tasks.Task InitializeAsync(IDispatcher dispatcher, IStore store)
    {
        await base.InitializeAsync(dispatcher, store);
        
        _stores.Add(store);
        store.UnhandledException += OnUnhandledException;
    }

    private void OnUnhandledException(object? sender, Fluxor.Exceptions.UnhandledExceptionEventArgs args)
    {
        _logger.LogError(args.Exception, "Unhandled exception in Fluxor pipeline.");
    }

    public void Dispose()
    {
        foreach (var store in _stores)
            store.UnhandledException -= OnUnhandledException;
    }
}
