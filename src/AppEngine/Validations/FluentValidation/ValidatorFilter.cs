/*
 * Endpoint filter that finds the argument of type TModel, validates it with the injected
 * validator, and either runs the endpoint or returns a 422 problem response. ValidationOptions set
 * the problem title and the shape of the errors entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using FluentValidation;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Options;
using AppEngine.Validations.Validation;

namespace AppEngine.Validations.FluentValidation;

internal sealed class ValidatorFilter<TModel>(IValidator<TModel> validator,
    IOptions<ValidationOptions> options) : IEndpointFilter
    where TModel : class
{
    private readonly IValidator<TModel> _validator = validator;
    private readonly ValidationOptions _validationOptions = options.Value;

    public async ValueTask<object?> InvokeAsync(
        EndpointFilterInvocationContext context,
        EndpointFilterDelegate next)
    {
        // Compares exact runtime types, so a subclass of TModel is not matched; null arguments are
        // skipped.
        var model = context.Arguments.FirstOrDefault(a => a?.GetType() == typeof(TModel)) as TModel;

        if (model is null)
        {
            // With no matching argument, the filter returns 400 without validating or calling the
            // endpoint.
            return TypedResults.BadRequest();
        }

        // Passing RequestAborted cancels validation when the request is aborted.
        var validationResult = await _validator.ValidateAsync(model, context.HttpContext.RequestAborted);

        if (validationResult.IsValid)
        {
            return await next(context);
        }

        var errors = validationResult.ToDictionary();
        // A null factory or a null result both fall back to the default title.
        var title = _validationOptions.ValidationErrorTitleMessageFactory?
                        .Invoke(context, errors)
                    ?? "One or more validation errors occurred";
        var extensions = new Dictionary<string, object?>(StringComparer.Ordinal)
        {
            ["traceId"] = System.Diagnostics.Activity.Current?.Id ?? context.HttpContext.TraceIdentifier
        };

        // Any format other than Default flattens the map: {"Name": ["a", "b"]} becomes [{code:
        // "Name", reason: "a"}, {code: "Name", reason: "b"}].
        extensions["errors"] = _validationOptions.ErrorResponseFormat != ErrorResponseFormat.Default
            ? errors.SelectMany(e => e.Value.Select(m => new { code = e.Key, reason = m })).ToArray()
            : errors;

        return TypedResults.Problem(null, context.HttpContext.Request.Path, StatusCodes.Status422UnprocessableEntity, title, null, extensions);
    }
}
