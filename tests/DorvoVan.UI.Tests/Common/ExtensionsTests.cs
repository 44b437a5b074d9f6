using System.Globalization;
using Bunit;
using DorvoVan.UI.Common.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DorvoVan.UI.Tests.Common;

public class ExtensionsTests
{
    [Theory]
    [InlineData("abcdef", 3, "abc")]
    [InlineData("abc", 3, "abc")]
    [InlineData(null, 3, null)]
    public void Truncate_cuts_only_text_that_is_too_long(string? value, int maxLength, string? expected)
    {
        Assert.Equal(expected, value.Truncate(maxLength));
    }

    [Theory]
    [InlineData("1E-7", 1E-7)]
    [InlineData("1,5", 0)]
    [InlineData(null, 0)]
    public void ToDouble_reads_invariant_numbers_and_gives_zero_otherwise(string? value, double expected)
    {
        Assert.Equal(expected, value.ToDouble());
    }

    [Theory]
    [InlineData("jane doe", " ", "JD")]
    [InlineData(" jane  mary doe ", " ", "JMD")]
    [InlineData(null, " ", "")]
    public void GetInitials_takes_the_first_letter_of_each_part(string? value, string separator, string expected)
    {
        Assert.Equal(expected, value.GetInitials(separator));
    }

    [Theory]
    [InlineData("jane.doe@example.com", "Jane")]
    [InlineData("bob@example.com", "Bob")]
    [InlineData(null, "")]
    public void First_name_is_read_from_the_email_as_the_note_input_does(string? email, string expected)
    {
        Assert.Equal(expected, email.GetSubstringBeforeDelimiterOrDefault('@').GetSubstringBeforeDelimiterOrDefault('.').CapitalizeFirstLetter());
    }

    [Theory]
    [InlineData("1.234,5", "de-DE", "1234.5")]
    [InlineData("1,234.5", "en-US", "1234.5")]
    [InlineData(" 1 234,5 ", "fr-FR", "1234.5")]
    [InlineData("\u22123,5", "sv-SE", "-3.5")]
    public void Typed_number_is_rewritten_in_invariant_form(string typed, string culture, string expected)
    {
        Assert.Equal(expected, typed.ConvertNumberToInvariantCulture(CultureInfo.GetCultureInfo(culture)));
    }

    [Fact]
    public void Teased_currency_masks_every_digit()
    {
        var culture = CultureInfo.GetCultureInfo("en-US");

        Assert.Equal("$X,XXX", 1234.56.ToTeaseLocalCurrency(culture));
        Assert.Equal("$X,XXX", DorvoVan.Numerics.BigDecimal.Parse("1234.56").ToTeaseLocalCurrency(culture));
    }

    [Fact]
    public void Percentage_is_given_in_percent()
    {
        Assert.Equal("12.50%", 12.5.ToLocalPercentage(CultureInfo.GetCultureInfo("en-US"), 2));
    }

    [Fact]
    public void FirstOfTheMonth_keeps_the_offset()
    {
        var value = new DateTimeOffset(2024, 3, 31, 23, 59, 0, TimeSpan.FromHours(5));

        Assert.Equal(new DateTimeOffset(2024, 3, 1, 0, 0, 0, TimeSpan.FromHours(5)), value.FirstOfTheMonth());
        Assert.Equal(TimeSpan.FromHours(5), value.FirstOfTheMonth().Offset);
    }

    [Theory]
    [InlineData("2024-03-04T23:59:00+00:00", "2024-03-05T00:01:00+00:00", -1)]
    [InlineData("2024-03-05T23:59:00+00:00", "2024-03-05T00:01:00+00:00", 0)]
    [InlineData("2024-03-06T00:00:00+00:00", "2024-03-05T23:59:00+00:00", 1)]
    public void CompareDayTo_compares_calendar_days_only(string value, string other, int expectedSign)
    {
        Assert.Equal(expectedSign, Math.Sign(DateTimeOffset.Parse(value, CultureInfo.InvariantCulture).CompareDayTo(DateTimeOffset.Parse(other, CultureInfo.InvariantCulture))));
    }

    [Theory]
    [InlineData(0.5, "just now")]
    [InlineData(1, "1 minute ago")]
    [InlineData(5, "5 minutes ago")]
    [InlineData(180, "3 hours ago")]
    [InlineData(1500, "yesterday")]
    [InlineData(4 * 1440, "4 days ago")]
    [InlineData(8 * 1440, "Mar 5, 2024")]
    public void Relative_time_of_a_note(double minutesAgo, string expected)
    {
        var value = new DateTimeOffset(2024, 3, 5, 12, 0, 0, TimeSpan.Zero);

        Assert.Equal(expected, value.ToRelativeString(value.AddMinutes(minutesAgo)));
    }

    [Theory]
    [InlineData("tab", "Warnings")]
    [InlineData("TransactionFiltersQuery", "{\"page\":2}")]
    [InlineData("Flag", "")]
    [InlineData("missing", null)]
    public void ExtractQueryParam_reads_the_unescaped_value(string key, string? expected)
    {
        using var context = new BunitContext();
        var navigation = context.Services.GetRequiredService<NavigationManager>();
        navigation.NavigateTo("/review?Tab=Warnings&TransactionFiltersQuery=%7B%22page%22%3A2%7D&Flag");

        Assert.Equal(expected, navigation.ExtractQueryParam(key));
    }
}
