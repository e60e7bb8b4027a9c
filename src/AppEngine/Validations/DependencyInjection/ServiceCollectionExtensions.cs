using FluentValidation;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.Extensions.DependencyInjection;
using AppEngine.Validations.FluentValidation;

namespace AppEngine.Validations.DependencyInjection;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Function to wire up validation refer: https://docs.fluentvalidation.net/en/latest/aspnet.html
    /// </summary>
    public static RouteHandlerBuilder WithValidation<TModel>(
        this RouteHandlerBuilder builder) where TModel : class
    {
        // The filter gets IValidator<TModel> through its constructor, so a validator for TModel
        // must be registered.
        return builder.AddEndpointFilter<ValidatorFilter<TModel>>()
            .ProducesValidationProblem(StatusCodes.Status422UnprocessableEntity);
    }

    /// <summary>
    /// Dynamically injects IValidator&lt;T&gt;. Use when the type could be multiple locations. Returns the service collection
    /// </summary>
    public static IServiceCollection AddValidatorsFromAssembly<TValidator>(this IServiceCollection services)
    {
        // Registers every validator in the assembly that holds TValidator, scoped so validators
        // may depend on scoped services.
        services.AddValidatorsFromAssemblyContaining<TValidator>(ServiceLifetime.Scoped);
        return services;
    }
}
