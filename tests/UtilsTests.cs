/*
 * Tests gzip decompression across its overloads, the local IPv4 lookup, server-list host parsing,
 * and the mapping of text style ids to colours and sizes. Each test first calls Host.Reset().
 */
namespace Tests;

using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Assert = Xunit.Assert;

// Decompression, the host address, text styles.
public class UtilsTests
{
	[Fact]
	public void ZipUtilsDecompressesInEveryForm()
	{
		Host.Reset();
		var gz = LangTests.Gz("héllo");
		var plain = Encoding.UTF8.GetBytes("héllo");
		Assert.Equal("héllo", ZipUtils.Decompress(gz, Encoding.UTF8));
		Assert.Equal(plain, ZipUtils.Decompress(gz));
		// Two leading bytes and one trailing byte surround the stream, so offset 2 and length
		// gz.Length must pick out exactly the gzip data.
		var padded = new byte[] { 1, 2 }.Concat(gz).Concat(new byte[] { 3 }).ToArray();
		Assert.Equal(plain, ZipUtils.Decompress(padded, 2, gz.Length).ToArray());
		// the native step leaves the bytes as they are
		Assert.Equal(gz, ZipUtils.DecompressFast((byte[])gz.Clone()));
		Assert.Equal(plain, ZipUtils.Decompress2(gz));
		Assert.Equal("héllo", ZipUtils.Decompress2(gz, Encoding.UTF8));
	}

	[Fact]
	public void MyIpAndServerListHost()
	{
		Host.Reset();
		var ip = GameUtils.GetMyIp();
		Assert.Equal(AddressFamily.InterNetwork, IPAddress.Parse(ip).AddressFamily);
		// Assert.Same needs the same string instance on the second call, not just equal text.
		Assert.Same(ip, GameUtils.GetMyIp());
		var info = new PlatformInfo { servlist_url = "https://list.game.example:8443/servers.txt?x=1" };
		// Port, path and query are dropped, leaving scheme and hostname.
		Assert.Equal("https://list.game.example", info.servurlHost);
	}

	[Fact]
	public void TextStylesTranslateColoursAndSizes()
	{
		Host.Reset();
		Assert.Equal("#f227ff", TextStyleUtils.GetColorStr(TextStyleId.purple1));
		Assert.Equal((Color)new Color32(242, 39, 255, 255), TextStyleUtils.GetColor(TextStyleId.purple1));
		Assert.Equal("#ffffff", TextStyleUtils.GetColorStr(TextStyleId.custom));
		Assert.Equal(Color.white, TextStyleUtils.GetColor(TextStyleId.custom));
		// Only the id red1 is rewritten to hex; hex, named and unknown values pass through
		// unchanged.
		Assert.Equal("<color=#ef3e3e>a</color><color=#ffffff>b</color><color=blue>c</color><color=nope1>d</color>",
			TextStyleUtils.TranslateRichTextColorId("<color=red1>a</color><color=#ffffff>b</color><color=blue>c</color><color=nope1>d</color>"));
		// 20 × 1.5 gives 30, while the s-prefixed size stays as written.
		Assert.Equal("<size=30>x</size><size=s20>y</size>", TextStyleUtils.TranslateRichTextSize("<size=20>x</size><size=s20>y</size>", 1.5f));
		// 15 × 1.5 = 22.5 must come out as 22.
		Assert.Equal(22, TextStyleUtils.TranslateFontSize(15, 1.5f));
		Assert.Equal(24, TextStyleUtils.GetSize(TextSizeId.Size24));
	}
}
