using System.ComponentModel;
using DorvoVan.Common;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums.Attributes;
using DorvoVan.UI.Common.Extensions;
using Xunit;

namespace DorvoVan.UI.Tests.Common;

public class EnumExtensionsTests
{
    public enum Chain
    {
        [IconUrl("https://icons.test/eth")]
        [PlatformId(75)]
        [ExplorerBaseUrl("https://etherscan.io")]
        Ethereum,

        [IconUrl("https://icons.test/bch")]
        BitcoinCash,

        Plain
    }

    [Theory]
    [InlineData(Chain.Ethereum, 75, "https://icons.test/eth", "https://etherscan.io")]
    [InlineData(Chain.BitcoinCash, null, "https://icons.test/bch", null)]
    [InlineData(Chain.Plain, null, null, null)]
    [InlineData((Chain)99, null, null, null)]
    public void Attribute_readers_give_the_value_or_null(Chain chain, int? platformId, string? iconUrl, string? explorerBaseUrl)
    {
        Assert.Equal(platformId, chain.GetPlatformId());
        Assert.Equal(iconUrl, chain.GetIconUrl());
        Assert.Equal(explorerBaseUrl, chain.ExplorerBaseUrl());
    }

    [Theory]
    [InlineData(SupportedFiat.EUR, "Euro Member Countries")]
    [InlineData(Target.None, "_self")]
    [InlineData(Chain.Plain, "Plain")]
    [InlineData((ExportType)999, "999")]
    public void Description_is_the_attribute_text_else_the_name(object value, string expected)
    {
        Assert.Equal(expected, ((Enum)value).ToDescriptionString());
    }
}
