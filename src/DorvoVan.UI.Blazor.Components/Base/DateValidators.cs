/*
 * FluentValidation rules comparing a string of Unix milliseconds against a given date; null or
 * non-numeric text fails.
 */
using System;
using FluentValidation;

namespace DorvoVan.UI.Blazor.Components.Base;

public static class DateValidators
{
    /// <summary>
    /// The comparison is strict, so a value equal to the date fails. The message's date is
    /// formatted once, in local time, when the rule is built.
    /// </summary>
    public static IRuleBuilderOptions<T, string> IsBefore<T>(this IRuleBuilder<T, string> ruleBuilder,
        DateTimeOffset date) => ruleBuilder
        .Must(value => value is not null && long.TryParse(value, out var ms) && DateTimeOffset.FromUnixTimeMilliseconds(ms) < date)
        .WithMessage($"{{PropertyName}} must be before {date.ToLocalTime():MM/dd/yyyy}");

    public static IRuleBuilderOptions<T, string> IsAfter<T>(this IRuleBuilder<T, string> ruleBuilder,
        DateTimeOffset date) =>
        ruleBuilder
            .Must(value => value is not null && long.TryParse(value, out var ms) && DateTimeOffset.FromUnixTimeMilliseconds(ms) > date)
            .WithMessage($"{{PropertyName}} must be after {date.ToLocalTime():MM/dd/yyyy}");
}
