/*
 * Tests the spoken command, speech output and text chat against the server StandInServers starts
 * under "ai", plus voice's PCM conversions, VoiceManager's self-added source and the request
 * signature. Ai.Transcript sets the recognition text before startup. The app's buttons are then
 * driven with Program.Command, followed by 0.1 s of simulated time. Results are read from UI text,
 * logs, AudioSources and DrawLine's private fields via reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The spoken command, speech output and the text chat, against the AI stand-in.
public class VoiceTests
{
    static voice Voice { get { return GameObject.Find("GameManager").GetComponent<voice>(); } }
    static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    static object Private(object o, string name) { return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o); }
    /// <summary>
    /// The character DrawLine is drawing, read from its private currentFile; null when nothing has
    /// been written.
    /// </summary>
    static string Written { get { return (string)Private(GameObject.Find("Arm1").GetComponent<DrawLine>(), "currentFile"); } }
    /// <summary>
    /// The name of the clip on GameManager's first AudioSource, or null when it has none.
    /// </summary>
    static string Sound { get { return GameObject.Find("GameManager").GetComponent<AudioSource>().clip?.name; } }

    // Starts the AI stand-in in-process (answering transcript) and the example's scene pointed at it.
    static HttpListener StartAi(string transcript = "")
    {
        // The transcript is set before the scene starts, so the first recognition request already
        // gets it.
        Ai.Transcript = transcript;
        int port = Harness.FreePort();
        HttpListener ai = StandInServers.Start("ai", port);
        Harness.Start(ai: "http://127.0.0.1:" + port + "/");
        return ai;
    }

    static void Command(string line)
    {
        // The UI command is followed by 0.1 s of simulated time, so HTTP replies and coroutines
        // have finished before the asserts.
        Program.Command(line);
        Engine.Run(0.1f);
    }

    [Fact]
    public void SpokenCommandWritesTheCharacterAskedFor()
    {
        using (StartAi("白云的云字怎么写"))
        {
            Command("press UIHome_Speech");
            Assert.Equal("开始听语音！", TextOf("UIHome_Debug"));
            Command("release UIHome_Speech");
            Assert.True(Harness.Logged("aai/aai_asr"));
            Assert.Equal("云", Written);
            // Four LineRenderers for 云, matching the four stroke paths that LoadFromUrl gives for
            // 云 in PartsTests.
            Assert.Equal(4, ((List<LineRenderer>)Private(GameObject.Find("Arm1").GetComponent<DrawLine>(), "lineRenderers")).Count);
        }
    }

    [Fact]
    public void RecognitionWithRetNotZeroAsksAgain()
    {
        using (StartAi())
        {
            Command("press UIHome_Speech");
            Command("release UIHome_Speech");
            Assert.True(Harness.Logged("请再说一遍！"));
            // With the default empty transcript the app logs a request to repeat and plays the
            // "notfind" clip.
            Assert.Equal("notfind", Sound);
        }
    }

    [Theory]
    [InlineData("白云的云字怎么写", "云")]
    [InlineData("轻轻地大字怎么写", "大")]
    [InlineData("云字怎么写", null)]
    [InlineData("今天天气很好", null)]
    [InlineData("怎么写白的云", null)]
    public void WordComWritesTheCharacterAfterDeBeforeZenmexie(string transcript, string written)
    {
        Harness.Start();
        // WordCom looks for the character after 的 or 地 and right before 字怎么写. "云字怎么写" has no such
        // marker, and "怎么写白的云" has the marker only after 怎么写, so both write nothing.
        Voice.WordCom(transcript);
        Assert.Equal(written, Written);
        Assert.Equal(written == null, Sound == "notfind");
        // The no-information log appears only when nothing is written and 怎么写 sits at index -1 or
        // 0. "今天天气很好" (-1) and "怎么写白的云" (0) log it. "云字怎么写" (index 2) does not log it but still
        // plays "notfind".
        Assert.Equal(written == null && transcript.IndexOf("怎么写") <= 0, Harness.Logged("没有识别出信息"));
    }

    [Fact]
    public void SpeechOutputPlaysTheSpokenTextAs16kHzClip()
    {
        using (StartAi())
        {
            Command("type ChatText 白云");
            Command("click Voice_TTS");
            AudioSource chat = Voice.chatSource;
            Assert.Equal(16000, chat.clip.frequency);
            // The clip must be over 0.3 s long and contain samples above 0.1 in size, so silence
            // does not pass.
            Assert.True(chat.isPlaying && chat.clip.length > 0.3f);
            float[] samples = new float[chat.clip.samples];
            chat.clip.GetData(samples, 0);
            Assert.Contains(samples, s => Math.Abs(s) > 0.1f);

            Command("type ChatText ");
            Command("click Voice_TTS");
            // Empty text gets the synthesis-failure log.
            Assert.True(Harness.Logged("合成失败！"));
        }
    }

    [Fact]
    public void TextChatAppendsTheAnswerAndWordComPrintsTheCharacter()
    {
        using (StartAi())
        {
            Command("click HTTPModule_Send");
            Command("type HTTPModule_Input 你会写字吗？");
            Command("click HTTPModule_Send");
            // The result field gains one line per answer, each ending in a newline.
            Assert.Equal("白云的云字怎么写\n你会写字！\n", TextOf("HTTPModule_Result"));
            Command("type HTTPModule_Input 白云的白字怎么写");
            // This call is not followed by Engine.Run, so WordCom prints the character during the
            // click itself.
            Program.Command("click HTTPModule_WordCom");
            Assert.Equal("白", Engine.Logs.Last());

            Command("type HTTPModule_Input ");
            Command("click HTTPModule_Send");
            Assert.True(Harness.Logged("没明白您的意思"));
        }
    }

    [Fact]
    public void PcmConvertsBothWays()
    {
        Harness.Start();
        float[] floats = (float[])typeof(voice).GetMethod("bytesToFloat", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Voice, new object[] { new byte[] { 0x00, 0x80, 0xFF, 0x7F, 0x00, 0x40 } });
        // The bytes are read as 16-bit little-endian values divided by 32768. 0x8000 = -32768
        // gives -1, 0x7FFF gives 32767/32768, and 0x4000 = 16384 gives 0.5.
        Assert.Equal(new[] { -1f, 32767 / 32768f, 0.5f }, floats);

        // recording to PCM: 16-bit little-endian, scaled by 32767, from the first positive sample on
        Voice.audioSource.clip = AudioClip.Create("mic", 4, 1, 16000, false);
        Voice.audioSource.clip.SetData(new[] { -0.5f, 0.5f, -1f, 1f }, 0);
        // The first positive sample is 0.5 at index 1. 0.5×32767 = 16383.5 becomes 16383 (FF 3F),
        // -1 becomes -32767 (01 80) and 1 becomes 32767 (FF 7F). The output keeps all 4 samples' 8
        // bytes, ending in zeros.
        Assert.Equal(new byte[] { 0xFF, 0x3F, 0x01, 0x80, 0xFF, 0x7F, 0, 0 }, Voice.getClip());
    }

    [Fact]
    public void AMicrophoneWithoutSamplesLeavesTheFramesRunning()
    {
        Harness.Start();
        typeof(voice).GetField("SAMPLING_RATE", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Voice, 0); // its clip holds no samples
        // StartRecord runs on a pool thread and must return within 3 s rather than wait forever
        // for samples.
        Assert.True(System.Threading.Tasks.Task.Run(Voice.StartRecord).Wait(3000));
        Engine.Run(0.1f);
        Assert.NotEqual("开始听语音！", TextOf("UIHome_Debug"));
    }

    [Fact]
    public void VoiceManagerWithoutSourcesAddsOneToPlayOnAndStopsIt()
    {
        Harness.Start();
        VoiceManager voices = new GameObject("Voices").AddComponent<VoiceManager>();
        // One frame is stepped before Play, on an object that has no AudioSource.
        Engine.Step();
        voices.Play("pinyin/bai2", 0, true);
        Assert.True(voices.IsPlaying(0));
        // Play adds an AudioSource to the component's own object and loads the clip into it.
        Assert.Equal("bai2", voices.GetComponent<AudioSource>().clip.name);
        voices.Stop(0);
        Assert.False(voices.IsPlaying());
    }

    [Fact]
    public void SignatureSortsKeysByAsciiAndUrlEncodesValues()
    {
        // Keys are sorted by ordinal order, so "PersonId" comes before "app_id". The empty
        // nonce_str is left out. Values are UTF-8 URL-encoded, with a space as + and + as %2B, and
        // app_key is appended last.
        var parameters = new Dictionary<string, string> { { "time_stamp", "1" }, { "app_id", "10" }, { "PersonId", "白 云+" }, { "nonce_str", "" } };
        string signed = "PersonId=%E7%99%BD+%E4%BA%91%2B&app_id=10&time_stamp=1&app_key=KEY";
        // The result is the uppercase hex MD5 of that query string.
        Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(signed))), ApiClient2.BuildSignedQuery(parameters, "KEY"));
    }
}
