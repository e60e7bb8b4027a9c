/*
 * Registers a configuration delegate for ValidationOptions, which ValidatorFilter reads through
 * IOptions, and returns the same collection for chaining.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace AppEngine.Validations.Validation;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection ConfigureValidation(
        this IServiceCollection services,
        Action<ValidationOptions> configureOptions)
    {
        services.Configure(configureOptions);
        return services;
    }
}
