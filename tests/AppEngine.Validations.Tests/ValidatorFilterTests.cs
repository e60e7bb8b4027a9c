/*
 * Integration tests that host the validation setup in memory through TestServer and post bookings
 * to it. PostAsync builds and starts a fresh app on each call with the given ValidationOptions
 * callback. It maps two endpoints that set _handled and keeps the app in _app, so a test can
 * inspect its endpoints afterwards. ProblemAsync asserts a 422 problem+json response before
 * returning its JSON, and each test then checks the grouped, list, title or absent-body behaviour.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using AppEngine.Validations.DependencyInjection;
using AppEngine.Validations.Validation;
using FluentValidation;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Metadata;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace AppEngine.Validations.Tests;

public record Booking(string Name, int Seats);

public class BookingValidator : AbstractValidator<Booking>
{
    public BookingValidator()
    {
        // An empty Name breaks both NotEmpty and MinimumLength(3), so "" yields two Name messages,
        // which the grouped and list tests count on.
        RuleFor(b => b.Name).NotEmpty().MinimumLength(3);
        RuleFor(b => b.Seats).GreaterThan(0);
    }
}

public class ValidatorFilterTests
{
    /// <summary>
    /// Set only inside a handler, so it stays false when validation stops the request first.
    /// </summary>
    private bool _handled;
    private WebApplication? _app;

    /// <summary>
    /// A null configure leaves the default options, and a null body posts with no content at all
    /// rather than a JSON null.
    /// </summary>
    private async Task<HttpResponseMessage> PostAsync(string path, object? body, Action<ValidationOptions>? configure = null)
    {
        var builder = WebApplication.CreateBuilder();
        builder.WebHost.UseTestServer();
        builder.Services.AddValidatorsFromAssembly<BookingValidator>();
        builder.Services.ConfigureValidation(configure ?? (_ => { }));
        var app = _app = builder.Build();
        app.MapPost("/bookings", (Booking booking) => { _handled = true; return TypedResults.Ok(booking); })
            .WithValidation<Booking>();
        // The parameter is nullable, yet the absent-model test expects an empty post here to end
        // in 400 without running the handler.
        app.MapPost("/optional", (Booking? booking) => { _handled = true; return TypedResults.Ok(); })
            .WithValidation<Booking>();
        await app.StartAsync();
        var client = app.GetTestClient();
        return body is null ? await client.PostAsync(path, null) : await client.PostAsJsonAsync(path, body);
    }

    private static async Task<JsonElement> ProblemAsync(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.UnprocessableEntity, response.StatusCode);
        Assert.Equal("application/problem+json", response.Content.Headers.ContentType?.MediaType);
        return await response.Content.ReadFromJsonAsync<JsonElement>();
    }

    [Fact]
    public async Task A_valid_body_reaches_the_handler()
    {
        var response = await PostAsync("/bookings", new Booking("Ada", 2));

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(new Booking("Ada", 2), await response.Content.ReadFromJsonAsync<Booking>());
        Assert.True(_handled);
    }

    [Fact]
    public async Task An_invalid_body_gets_422_with_errors_grouped_by_field()
    {
        // Two fields fail here: Name twice and Seats once.
        var problem = await ProblemAsync(await PostAsync("/bookings", new Booking("", 0)));

        Assert.False(_handled);
        Assert.Equal("One or more validation errors occurred", problem.GetProperty("title").GetString());
        Assert.Equal("/bookings", problem.GetProperty("instance").GetString());
        Assert.False(string.IsNullOrEmpty(problem.GetProperty("traceId").GetString()));
        var errors = problem.GetProperty("errors");
        Assert.Equal(2, errors.GetProperty("Name").GetArrayLength());
        Assert.Equal(1, errors.GetProperty("Seats").GetArrayLength());
        // Reads the endpoint from the last built app to check that a 422 response is listed in its
        // metadata.
        var endpoint = _app!.Services.GetRequiredService<EndpointDataSource>().Endpoints.OfType<RouteEndpoint>()
            .Single(e => e.RoutePattern.RawText == "/bookings");
        Assert.Contains(endpoint.Metadata.OfType<IProducesResponseTypeMetadata>(), m => m.StatusCode == 422);
    }

    [Fact]
    public async Task The_list_format_gives_one_code_and_reason_per_message()
    {
        var problem = await ProblemAsync(await PostAsync("/bookings", new Booking("", 0),
            o => o.ErrorResponseFormat = ErrorResponseFormat.List));

        var codes = problem.GetProperty("errors").EnumerateArray().Select(e => e.GetProperty("code").GetString());
        // One entry per message, in rule order: both Name failures, then Seats.
        Assert.Equal(["Name", "Name", "Seats"], codes);
        Assert.All(problem.GetProperty("errors").EnumerateArray(),
            e => Assert.False(string.IsNullOrEmpty(e.GetProperty("reason").GetString())));
    }

    [Fact]
    public async Task The_title_factory_sets_the_title_and_its_null_falls_back_to_the_default()
    {
        Action<ValidationOptions> configure = o =>
            o.ValidationErrorTitleMessageFactory = (_, errors) => errors.Count == 1 ? "Check " + errors.Keys.Single() : null;

        // ("Ada", 0) fails only Seats, giving one key, so the factory returns "Check Seats". ("",
        // 0) fails two fields, so it returns null and the default title stays.
        var one = await ProblemAsync(await PostAsync("/bookings", new Booking("Ada", 0), configure));
        var two = await ProblemAsync(await PostAsync("/bookings", new Booking("", 0), configure));

        Assert.Equal("Check Seats", one.GetProperty("title").GetString());
        Assert.Equal("One or more validation errors occurred", two.GetProperty("title").GetString());
    }

    [Fact]
    public async Task An_absent_model_gets_400_and_the_handler_does_not_run()
    {
        var response = await PostAsync("/optional", null);

        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.False(_handled);
    }
}
