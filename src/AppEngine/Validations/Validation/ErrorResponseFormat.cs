/*
 * Selects how ValidatorFilter writes errors: a property-to-messages map or a flat list.
 */
namespace AppEngine.Validations.Validation;

public enum ErrorResponseFormat
{
    Default,
    List
}
