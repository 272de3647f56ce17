using UnityEngine;
using Xunit;

public class VersionTests : SceneTest
{
    [Fact]
    public void VersionsParseCompareCopyAndPrint()
    {
        GameVersion v = GameVersion.Create("1.2.3.4");
        Assert.Equal("1.2.3.4", v.ToString());
        Assert.True(GameVersion.Create("0.0.0.0").IsZero());
        Assert.True(GameVersion.Create("1.2.3").IsZero());
        Assert.True(GameVersion.Create(null).IsZero());

        Assert.True(v > GameVersion.Create("1.2.2.9"));
        Assert.False(v > GameVersion.Create("1.3.0.0"));
        Assert.True(v < GameVersion.Create("1.2.3.5"));
        Assert.False(v < GameVersion.Create("1.2.3.4"));
        Assert.False(v > GameVersion.Create("1.2.3.4"));

        var copy = new GameVersion();
        copy.Copy(v);
        Assert.Equal(v, copy);
        Assert.NotEqual(v, GameVersion.Create("1.2.3.5"));
    }

    [Fact]
    public void AddingCarriesIntoTheHigherParts()
    {
        Assert.Equal("1.0.1.0", (GameVersion.Create("1.0.0.9") + 1).ToString());
        Assert.Equal("0.1.0.0", (GameVersion.Create("0.0.9.9") + 1).ToString());
        Assert.Equal("0.0.1.1", (GameVersion.Create("0.0.1.0") + 1).ToString());
        Assert.Equal("0.0.0.3", (GameVersion.Create("0.0.0.0") + 3).ToString());
        Assert.Equal("10.0.0.0", (GameVersion.Create("9.9.9.9") + 1).ToString());
        Assert.Equal("1.0.12.1", (GameVersion.Create("1.0.12.0") + 1).ToString());
    }

    [Fact]
    public void NGUIMathConvertsHexAndColors()
    {
        Assert.Equal(11, NGUIMath.HexToDecimal('b'));
        Assert.Equal(12, NGUIMath.HexToDecimal('C'));
        Assert.Equal(7, NGUIMath.HexToDecimal('7'));
        Assert.Equal(15, NGUIMath.HexToDecimal('z'));
        Assert.Equal("345678", NGUIMath.DecimalToHex24(0x12345678));
        Assert.Equal("000000FF", NGUIMath.DecimalToHex32(255));
        Assert.Equal(unchecked((int)0xFF8000FF), NGUIMath.ColorToInt(new Color(1, 0.5f, 0, 1)));
    }

#if UNITY_IPHONE
    [Fact]
    public void IOSSDKConnectorAnswersTheInternetReachability()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Assert.Equal(NetworkReachability.NotReachable, IOSSDK4399Conector.InternetReachability());
        Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        Assert.Equal(NetworkReachability.ReachableViaCarrierDataNetwork, IOSSDK4399Conector.InternetReachability());
    }
#endif
}
