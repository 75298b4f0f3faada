/*
 * Checks the request forms that ApiClient2 builds. It sends them either to the local backend and
 * AI servers, which echo the received fields in their JSON, or to files under the harness data
 * folder that play a page's reply. Each test runs on a new instance, so the constructor starts
 * both listeners on free ports and points ApiClient2 at them, and Dispose stops them. Requests run
 * as coroutines on GameManager with 0.1 s of engine time, and callbacks store what they are handed
 * in locals that the assertions read.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

// ApiClient2's request forms against the backend and AI stand-ins.
public class ApiTests : IDisposable
{
    /// <summary>
    /// Fields of these payloads become request fields; byte arrays go as files on form posts and as
    /// base64 on AI posts, where {1, 2, 0, 255, 13} encodes to AQIA/w0=.
    /// </summary>
    public class Upload { public string name = "arm"; public byte[] photo = { 1, 2, 0, 255, 13 }; }
    public class Question { public string PersonId = "你会写字吗？"; }
    public class Speech { public byte[] PersonId = { 1, 2, 0, 255, 13 }; }

    readonly HttpListener backend, ai;
    readonly string backendUrl, data;
    /// <summary>
    /// The constructor sets HostUrl and PostBaseUrl every time, so a test that repoints them does
    /// not affect the next one.
    /// </summary>
    readonly ApiClient2 api = ApiClient2.GetInstance();

    public ApiTests()
    {
        // Two free ports, one per server; data is the folder Harness.Start returns, where some
        // tests write reply files.
        int port = Harness.FreePort(), aiPort = Harness.FreePort();
        backend = StandInServers.Start("backend", port);
        ai = StandInServers.Start("ai", aiPort);
        data = Harness.Start();
        backendUrl = api.HostUrl = "http://127.0.0.1:" + port + "/";
        api.PostBaseUrl = "http://127.0.0.1:" + aiPort + "/";
    }

    public void Dispose()
    {
        // Stopping a listener makes its serving thread's GetContext throw, which ends that thread.
        backend.Stop();
        ai.Stop();
    }

    static void Run(IEnumerator routine)
    {
        // Runs 0.1 s after starting the routine; a reply that arrives later is not seen by the
        // test.
        GameObject.Find("GameManager").GetComponent<GameManager>().StartCoroutine(routine);
        Engine.Run(0.1f);
    }

    [Fact]
    public void FormPostSendsTokenFieldsAndBytesAsFiles()
    {
        JsonNode got = null;
        Run(api.StreamRequest(Code.Code1, new Upload(), n => got = n, "face.jpg"));
        Assert.Equal("arm", (string)got["Data"]["name"]);
        // The backend reports a file field as its file name and length, here face.jpg and the 5
        // bytes of photo.
        Assert.Equal("face.jpg (5 bytes)", (string)got["Data"]["photo"]);
        Assert.NotNull((string)got["Data"]["token"]);
    }

    [Fact]
    public void SignedBackendPostSendsTimestampAndSignatureNotTheKey()
    {
        JsonNode got = null;
        Run(api.PostToBackend(Code.Code2, new Question(), n => got = n));
        JsonNode sent = got["Data"];
        // The signing key is never sent as an appkey field.
        Assert.Null((string)sent["appkey"]);
        // The expected signature is the lowercase hex SHA-1 of timeStamp + getdevice.php +
        // SigningKey + usertoken, rebuilt from the fields echoed back.
        string signed = sent["timeStamp"] + "getdevice.php" + api.SigningKey + sent["usertoken"];
        Assert.Equal(Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(signed))).ToLower(), (string)sent["signature"]);
        // The timeStamp is in seconds, between 5 s before and 1 s after now.
        Assert.InRange(long.Parse(sent["timeStamp"]) - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 1);
        Assert.Equal("你会写字吗？", (string)sent["PersonId"]);
    }

    [Fact]
    public void BackendPostsSkipUnsetFilesAndSendNoKey()
    {
        JsonNode got = null;
        // With photo null that field is left out and name still arrives.
        Run(api.PostToBackend(Code.Code2, new Upload { photo = null }, n => got = n));
        Assert.Equal("arm", (string)got["Data"]["name"]);
        // Reflection reaches the private five-argument PostRequest so it can be called with a null
        // handler and false; its reply then shows up on a log line starting with Disable.
        MethodInfo post = typeof(ApiClient2).GetMethod("PostRequest", BindingFlags.NonPublic | BindingFlags.Instance, new[] { typeof(Code), typeof(object), typeof(string), typeof(PayloadHandler), typeof(bool) });
        Run((IEnumerator)post.Invoke(api, new object[] { Code.Code2, new Upload { photo = null }, "", null, false }));
        string reply = Engine.Logs.Last(l => l.StartsWith("Disable"));
        Assert.Contains("\"name\":\"arm\"", reply);
        Assert.DoesNotContain(api.SigningKey, reply);
        // Substring(7) drops the seven letters of Disable; DoClear is in milliseconds, so dividing
        // by 1000 gives seconds near now.
        Assert.InRange(long.Parse((string)JSON.Parse(reply.Substring(7))["Data"]["DoClear"]) / 1000 - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -5, 1);
    }

    [Theory]
    [InlineData("{\"Message\":\"ok\"}", "ok")]
    [InlineData("{\"Message\":\"001 expired\"}", "error")]
    [InlineData("{\"Message\":\"E012\"}", "error")]
    [InlineData("{\"Message\":\"009 no user\"}", "error")]
    [InlineData("{\"ReturnCode\":1}", null)]
    [InlineData(null, "error")]
    public void SignedBackendPostScreensMessageCodes(string reply, string handed)
    {
        // The page reply is a file named getdevice.php in the data folder, reached by pointing
        // HostUrl there; a null reply means no file is written.
        if (reply != null) File.WriteAllText(Path.Combine(data, "getdevice.php"), reply);
        api.HostUrl = data + "/";
        string got = null;
        Run(api.PostToBackend(Code.Code2, null, n => got = n["Message"] == null ? (string)n : (string)n["Message"]));
        // Messages starting with 001, E012 or 009 reach the handler as error, ok passes through, a
        // missing file gives error, and a reply without Message leaves got null.
        Assert.Equal(handed, got);
    }

    [Fact]
    public void FormPostHandsOnOnlyRepliesWithAMessage()
    {
        File.WriteAllText(Path.Combine(data, "getdevice.php"), "{\"ReturnCode\":1}");
        api.HostUrl = data + "/";
        bool handed = false;
        Run(api.PostWithKey(Code.Code2, null, n => handed = true));
        // A reply with ReturnCode but no Message never reaches PostWithKey's handler.
        Assert.False(handed);
    }

    [Fact]
    public void SignedAiPostGetsTheChatAnswer()
    {
        JsonNode got = null;
        Run(api.ReadRequest(Code.Code21, new Question(), n => got = n));
        Assert.Equal("你会写字！", (string)got["data"]["answer"]);
    }

    [Fact]
    public void SignedAiPostsSendByteFieldsAsBase64()
    {
        JsonNode got = null;
        string text = null;
        Run(api.ReadRequest(Code.Code21, new Speech(), n => got = n));
        Run(api.PutJson(Code.Code21, new Speech(), s => text = s));
        // The byte field goes as base64 in both forms: in the parsed answer and in the raw reply
        // text.
        Assert.Equal("AQIA/w0=", (string)got["data"]["answer"]);
        Assert.Contains("\"answer\":\"AQIA/w0=\"", text);
    }

    [Theory]
    [InlineData("0", true)]
    [InlineData("16404", true)]
    [InlineData("16388", false)]
    [InlineData("1", false)]
    public void SignedAiPostScreensRet(string ret, bool handed)
    {
        // Code21 posts to nlp/nlp_textchat under PostBaseUrl, so a file there plays the AI reply.
        Directory.CreateDirectory(Path.Combine(data, "nlp"));
        File.WriteAllText(Path.Combine(data, "nlp", "nlp_textchat"), "{\"ret\":" + ret + "}");
        api.PostBaseUrl = data + "/";
        bool got = false;
        Run(api.SendJson(Code.Code21, new Question(), n => got = true));
        // A ret of 0 or 16404 reaches the handler; 16388 and 1 do not.
        Assert.Equal(handed, got);
    }

    [Fact]
    public void SignedAiStringFormHandsOnTheReplyTextOrEmpty()
    {
        string got = null;
        Run(api.PutJson(Code.Code21, new Question(), s => got = s));
        Assert.Contains("\"answer\":\"你会写字！\"", got);
        api.PostBaseUrl = Harness.Nowhere;
        // With PostBaseUrl at Harness.Nowhere, WriteRequest hands on an empty string.
        Run(api.WriteRequest(Code.Code21, new Question(), s => got = s));
        Assert.Equal("", got);
    }

    [Fact]
    public void JsonFormPostSendsTheJsonString()
    {
        JsonNode got = null;
        Run(api.PostJsonString("savejson.php", "{\"a\":\"字\"}", n => got = n));
        // savejson.php echoes the JSON text back as the jsonstring field, with the Chinese
        // character intact.
        Assert.Equal("{\"a\":\"字\"}", (string)got["Data"]["jsonstring"]);
    }

    [Fact]
    public void DownloadsComeWithABomThatIsStripped()
    {
        byte[] raw = null;
        JsonNode got = null;
        Run(api.FetchBytes(backendUrl + "getdeviceuser.php", b => raw = b));
        Run(api.GetEndpointJson(Code.Code4, n => got = n));
        // A GET with no fields to the backend starts with the UTF-8 BOM EF BB BF, yet
        // GetEndpointJson still parses Message as ok.
        Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF, (byte)'{' }, raw[0..4]);
        Assert.Equal("ok", (string)got["Message"]);
        Directory.CreateDirectory(Path.Combine(data, "nlp"));
        // The same BOM-led bytes are then served as the AI reply; PutPayload's text starts at the
        // brace, so the BOM is removed there too.
        File.WriteAllBytes(Path.Combine(data, "nlp", "nlp_textchat"), raw);
        api.PostBaseUrl = data + "/";
        string text = null;
        Run(api.PutPayload(Code.Code21, null, s => text = s));
        Assert.StartsWith("{\"ReturnCode\"", text);
    }

    [Fact]
    public void TextureLoadGivesATextureOrNullOnError()
    {
        Texture2D got = null, failed = new Texture2D(1, 1);
        Run(api.FetchTexture(backendUrl + "face.png", t => got = t));
        Run(api.DownloadTexture(Harness.Nowhere + "face.png", t => failed = t));
        // failed starts non-null, so Assert.Null shows the error callback ran and handed null; got
        // only has to be non-null, although the backend answers face.png with JSON.
        Assert.NotNull(got);
        Assert.Null(failed);
    }

    [Fact]
    public void BytesLoadGivesTheBytesOrNullOnError()
    {
        byte[] got = null, failed = new byte[1];
        Run(api.LoadBytes(backendUrl + "file.bin?part=2", b => got = b));
        Run(api.FetchBytes(Harness.Nowhere + "file.bin", b => failed = b, "file"));
        // The query field part=2 is echoed in the body.
        Assert.Contains("\"part\":\"2\"", Encoding.UTF8.GetString(got));
        Assert.Null(failed);
        // The last FetchBytes argument names the request in the error log line.
        Assert.True(Harness.Logged("HTTP Get Error:file"));
    }

    [Fact]
    public void TestPagesAndJsonRoundTripsAreLogged()
    {
        Run(api.FetchTestPage());
        Run(api.SendTestJson());
        api.TestJsonRoundTrip();
        api.TestJsonWithUnicode();
        // Only logged text is checked; the test page's request without fields gets the BOM-led
        // reply seen after PostTest:.
        Assert.True(Harness.Logged("PostTest:\uFEFF{\"ReturnCode\":1"));
        Assert.True(Harness.Logged("GetTest:{\"ReturnCode\":1,\"Message\":\"ok\",\"Data\":{\"jsonstring\":\"{\\\"username\\\":\\\"天下无敌\\\""));
        Assert.True(Harness.Logged("ServoItem/-12"));
        Assert.True(Harness.Logged("通天塔 100"));
    }

    [Fact]
    public void HelpersHashStampNonceAndTexturePair()
    {
        // This is the MD5 of abc in uppercase hex; GetUnixTimeStamp(false) is in milliseconds, so
        // /1000 compares it with seconds.
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", api.Md5Hex("abc"));
        Assert.InRange(api.GetUnixTimeStamp(false) / 1000 - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 0);
        Assert.Matches("^[0-9a-zA-Z]{6}$", ApiClient2.GenerateNonce(6));
        Texture2D back = ApiClient2.DecodeTexture(api.TextureToBase64(new Texture2D(4, 3)));
        // Encoding to base64 and decoding back keeps the 4 by 3 size.
        Assert.Equal((4, 3), (back.width, back.height));
    }

    [Fact]
    public void Sha1HelpersGiveTheHexDigestAndKeysTheirLength()
    {
        // This is the SHA-1 of abc; all five helpers, two of them private and called by
        // reflection, return it in lowercase.
        string abc = "a9993e364706816aba3e25717850c26c9cd0d89d";
        Assert.Equal(abc, ApiClient2.Sha1Hex("abc"));
        Assert.Equal(abc, ApiClient2.Sha1Joined("abc"));
        Assert.Equal(abc, ApiClient2.Sha1Escaped("abc"));
        foreach (string name in new[] { "ComputeSha1Stripped", "ComputeSha1Trimmed" })
        {
            Assert.Equal(abc, typeof(ApiClient2).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(api, new object[] { "abc" }));
        }
        // The random key is alphanumeric and as long as asked.
        Assert.Matches("^[0-9a-zA-Z]{40}$", ApiClient2.GenerateRandomKey(40));
        Assert.Equal(40, ApiClient2.GenerateRandomString(40).Length);
    }

    [Fact]
    public void TimeHelpersCountFromTheUnixEpoch()
    {
        long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        // Each time helper returns Unix seconds between 2 s before and 1 s after now.
        Assert.InRange(api.GetServerTime() - now, -2, 1);
        Assert.InRange(api.GetClientTime() - now, -2, 1);
        Assert.InRange(api.GetSessionTime() - now, -2, 1);
        Assert.InRange(api.GetLocalTime() - now, -2, 1);
    }
}
