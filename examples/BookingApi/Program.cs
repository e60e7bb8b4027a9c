/*
 * Sets up a minimal API whose POST /bookings endpoint checks the body against the FluentValidation
 * rules below and then echoes it back.
 */
using AppEngine.Validations.DependencyInjection;
using AppEngine.Validations.Validation;
using FluentValidation;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddValidatorsFromAssembly<Program>();
builder.Services.ConfigureValidation(options =>
{
    // --Validation:ErrorResponseFormat=List picks the flat code/reason list.
    builder.Configuration.GetSection("Validation").Bind(options);
    // Returns a title only when exactly one field failed, so a body failing only Seats gets "The
    // booking's Seats is not valid". With two failing fields it returns null and the default title
    // stays.
    options.ValidationErrorTitleMessageFactory = (_, errors) =>
        errors.Count == 1 ? $"The booking's {errors.Keys.Single()} is not valid" : null;
});

var app = builder.Build();

app.MapPost("/bookings", (BookingRequest booking) => TypedResults.Ok(booking))
    .WithValidation<BookingRequest>();

app.Run();

public record BookingRequest(string Name, int Seats);

public class BookingRequestValidator : AbstractValidator<BookingRequest>
{
    public BookingRequestValidator()
    {
        RuleFor(b => b.Name).NotEmpty().MaximumLength(50);
        // Both ends are allowed, so 1 and 10 pass while 0 and 11 fail.
        RuleFor(b => b.Seats).InclusiveBetween(1, 10);
    }
}
