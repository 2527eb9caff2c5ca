/*
 * Loads the local language table and the world config in a fresh world folder and checks their
 * lookups. A test can place an external gzip file under share_data with WriteExtern, and that file
 * is then read instead of the built-in data. A language without its own table falls back to a
 * generic copy. The world config tests cover the language and area lists, area selection rules,
 * device mapping, goto redirects and malformed JSON.
 */
namespace Tests;

using System.IO;
using System.IO.Compression;
using System.Text;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

// The local language table and the world config, through LocalDataLoader.
public class LangTests
{
	/// <summary>
	/// The same fresh folder as the config tests, so the only external files found are those
	/// written here.
	/// </summary>
	static string NewWorld() => ConfigTests.NewWorld();

	internal static byte[] Gz(string text)
	{
		var ms = new MemoryStream();
		// The GZipStream must be disposed before ToArray so its trailer is written; ToArray still
		// works on the closed MemoryStream.
		using (var gz = new GZipStream(ms, CompressionLevel.Fastest))
		{
			var bytes = Encoding.UTF8.GetBytes(text);
			gz.Write(bytes, 0, bytes.Length);
		}
		return ms.ToArray();
	}

	static void WriteExtern(string dir, string relPath, string text)
	{
		var path = Path.Combine(dir, relPath);
		// Creates the share_data subfolders the file goes into.
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, Gz(text));
	}

	[Fact]
	public void LocalLangLoadsTheBuiltInTable()
	{
		NewWorld();
		Assert.True(LocalLang.Load());
		Assert.Contains(Host.Logs, l => l.Contains("load local file:data/local_lang"));
		Assert.Equal("确定", LocalLang.GetLang("btn_ok"));
		// The extra argument fills the placeholder in the template.
		Assert.Equal("确定进入北美吗？选定后不能更改。", LocalLang.GetLang("sa_confirm", "北美"));
		Assert.Contains("\n", App.GetHealthGameTip());
		// A missing id comes back wrapped in braces, with or without arguments, and is logged.
		Assert.Equal("{nope}", LocalLang.GetLang("nope"));
		Assert.Equal("{nope}", LocalLang.GetLang("nope", 1));
		Assert.Contains(Host.Logs, l => l.Contains("GetLang, lost id:nope"));
	}

	[Fact]
	public void LocalLangPrefersTheExternalFileThenTheGenericCopy()
	{
		var dir = NewWorld();
		// The external table holds only btn_ok, so btn_cancel comes back missing rather than from
		// the built-in table.
		WriteExtern(dir, "share_data/lang/local_lang.txt.gz", "btn_ok=外部\n");
		Assert.True(LocalLang.Load());
		Assert.Equal("外部", LocalLang.GetLang("btn_ok"));
		Assert.Equal("{btn_cancel}", LocalLang.GetLang("btn_cancel"));

		// a language without a table of its own gets the generic (English) copy
		BuilderConfig.lang_id = "fr";
		// lang_id is static, so finally restores "cn" for later tests.
		try
		{
			Assert.True(LocalLang.Load());
			Assert.Equal("OK", LocalLang.GetLang("btn_ok"));
			Assert.Contains(Host.Logs, l => l.Contains("load local file:data/local_lang--len"));
		}
		finally
		{
			BuilderConfig.lang_id = "cn";
		}
	}

	[Fact]
	public void WorldConfigLoadsAndAnswersLookups()
	{
		NewWorld();
		// With no external file the built-in config is read: six languages and seven areas.
		Assert.True(WorldConfig.Load(true));
		Assert.Equal(6, WorldConfig.GetLangList().Count);
		Assert.Equal(new[] { "pt", "pt-br" }, WorldConfig.GetLang("pt").langs);
		Assert.Equal(7, WorldConfig.GetAreaList().Count);
		Assert.Equal(-5, WorldConfig.GetAreaInfo("world-us").timezone);

		var br = WorldConfig.GetAreaInfo("world-br");
		// A closed area cannot be selected; cn and world-kr are not selectable either, while
		// world-us is.
		Assert.True(br.IsClosed);
		Assert.False(br.CanSelect);
		Assert.True(WorldConfig.GetAreaInfo("world-us").CanSelect);
		Assert.False(WorldConfig.GetAreaInfo("cn").CanSelect);
		Assert.False(WorldConfig.GetAreaInfo("world-kr").CanSelect);

		// Chinese maps to tw in HK and to cn in SG; an unlisted language falls back to en.
		Assert.Equal("tw", WorldConfig.GetLandIdByDevice("zh", "HK"));
		Assert.Equal("cn", WorldConfig.GetLandIdByDevice("zh", "SG"));
		Assert.Equal("jp", WorldConfig.GetLandIdByDevice("ja", "JP"));
		Assert.Equal("en", WorldConfig.GetLandIdByDevice("de", "DE"));
		Assert.Equal("world-us", WorldConfig.GetAreaIdByLangId("en"));
		Assert.Null(WorldConfig.GetAreaIdByLangId("de"));
		// KR is listed under world-jp, and a region no area lists gives null.
		Assert.Equal("world-eu", WorldConfig.GetAreaByDevice("DE").id);
		Assert.Equal("world-jp", WorldConfig.GetAreaByDevice("KR").id);
		Assert.Null(WorldConfig.GetAreaByDevice("AQ"));
		Assert.Equal("zh-tw", WorldConfig.GetSdkLangId("tw"));
		Assert.Equal("pt", WorldConfig.GetSdkLangId("pt"));

		string domain = "s.game.example:9001";
		// Port 9001 is rewritten to 8001, and a host without a port is left unchanged.
		WorldConfig.GetDomainGF(ref domain);
		Assert.Equal("s.game.example:8001", domain);
		domain = "s.game.example";
		WorldConfig.GetDomainGF(ref domain);
		Assert.Equal("s.game.example", domain);
	}

	[Fact]
	public void WorldConfigFollowsOneGotoHop()
	{
		// a redirects to b and b to c, but only one hop is followed, so AA gives b. d points to an
		// absent area, so DD gives null. With no languages, en has no area.
		WriteExtern(NewWorld(), "share_data/world_config.txt.gz",
			"{\"langs\":{},\"areas\":{\"a\":{\"timezone\":1,\"locations\":\"AA\",\"goto_area\":\"b\"}," +
			"\"b\":{\"timezone\":1,\"goto_area\":\"c\"},\"c\":{\"timezone\":1},\"d\":{\"timezone\":1,\"locations\":\"DD\",\"goto_area\":\"lost\"}}}");
		Assert.True(WorldConfig.Load(true));
		Assert.Equal("b", WorldConfig.GetAreaByDevice("AA").id);
		Assert.Null(WorldConfig.GetAreaByDevice("DD"));
		Assert.Null(WorldConfig.GetAreaIdByLangId("en"));
	}

	/// <summary>
	/// Each broken file makes Load return false and log the part that failed: the whole JSON,
	/// missing langs, or a fractional timezone.
	/// </summary>
	[Theory]
	[InlineData("not json", "cant parse world-config")]
	[InlineData("{\"areas\":{}}", "cant parse langs")]
	[InlineData("{\"langs\":{},\"areas\":{\"a\":{\"timezone\":1.5}}}", "cant parse areas")]
	public void WorldConfigRejectsBrokenFiles(string text, string log)
	{
		WriteExtern(NewWorld(), "share_data/world_config.txt.gz", text);
		Assert.False(WorldConfig.Load(true));
		Assert.Contains(Host.Logs, l => l.Contains(log));
	}
}
