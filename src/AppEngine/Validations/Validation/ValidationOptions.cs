/*
 * Settings that ValidatorFilter reads when a model fails validation.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;

namespace AppEngine.Validations.Validation;

public class ValidationOptions
{
    public ErrorResponseFormat ErrorResponseFormat { get; set; } = ErrorResponseFormat.Default;

    /// <summary>
    /// Takes the filter context and the property-to-messages map; returning null keeps the default
    /// title.
    /// </summary>
    public Func<EndpointFilterInvocationContext, IDictionary<string, string[]>, string?>? ValidationErrorTitleMessageFactory { get; set; }
}
