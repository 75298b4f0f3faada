// Stand-in for the AI service the app calls (Tencent-AI style, ApiClient2.PostBaseUrl + ApiEndpoints path), on 127.0.0.1 only:
//   ai PORT [--transcript TEXT] [--appkey KEY]
// The app posts the fields of its request classes under their own names, plus app_id, time_stamp, nonce_str and sign:
//   sign         MD5 (upper hex) of "k=urlencode(v)&..." over the other non-empty fields sorted by key (ordinal), then
//                "app_key=KEY" (KEY: --appkey, default the app's shipped placeholder). A wrong sign answers ret 16388.
//   aai/aai_tts      ImageBase64 = the text (voice.PlayTTS) -> real speech: espeak-ng (Mandarin) and sox to 16 kHz
//                    16-bit mono PCM, base64 in data.speech.
//   aai/aai_asr      PersonId = base64 PCM, ImageData = its rate (voice.PostRecording) -> data.text = the --transcript it was
//                    started with (no speech recogniser is served); without one it answers ret 16391 (nothing recognised).
//   nlp/nlp_textchat PersonId = the question (HTTPModule.testchat) -> data.answer = the question with 吗 dropped and
//                    ？/? turned into ！ (a plain rule, no chat model is served).
// A missing or unreadable field, or a failed espeak-ng/sox run, answers ret 4096 (the reason in msg).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class Ai
{
    public static string Transcript = "";
    public static string AppKey = "YOUR_APP_KEY";

    // Reads --transcript and --appkey from the command line.
    public static void Setup(string[] args)
    {
        for (int i = 2; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--transcript") Transcript = args[i + 1];
            if (args[i] == "--appkey") AppKey = args[i + 1];
        }
    }

    public static string Answer(string path, Dictionary<string, string> form)
    {
        string sign;
        if (!form.TryGetValue("sign", out sign) || !string.Equals(sign, Sign(form, AppKey), StringComparison.OrdinalIgnoreCase))
        {
            return Reply(16388, "sign invalid", null);
        }
        string field = path == "aai/aai_tts" ? "ImageBase64" : path == "aai/aai_asr" || path == "nlp/nlp_textchat" ? "PersonId" : null;
        if (field == null) return Reply(4096, "unknown endpoint " + path, null);
        string value;
        if (!form.TryGetValue(field, out value) || value.Length == 0) return Reply(4096, "missing " + field, null);
        try
        {
            if (path == "aai/aai_tts")
            {
                return Reply(0, "ok", new Dictionary<string, object> { { "format", 1 }, { "speech", Convert.ToBase64String(Speak(value)) } });
            }
            if (path == "aai/aai_asr")
            {
                Convert.FromBase64String(value);
                if (Transcript.Length == 0) return Reply(16391, "nothing recognised", null);
                return Reply(0, "ok", new Dictionary<string, object> { { "rate", form.GetValueOrDefault("ImageData", "") }, { "text", Transcript } });
            }
            return Reply(0, "ok", new Dictionary<string, object> { { "answer", value.Replace("吗", "").Replace("？", "！").Replace("?", "！") } });
        }
        catch (Exception e)
        {
            return Reply(4096, path + ": " + e.Message, null);
        }
    }

    // The service's signature: fields sorted by key in ordinal (ASCII) order, PHP urlencode of the values.
    public static string Sign(Dictionary<string, string> form, string appKey)
    {
        StringBuilder text = new StringBuilder();
        foreach (var pair in form.Where(p => p.Key != "sign" && p.Value.Length > 0).OrderBy(p => p.Key, StringComparer.Ordinal))
        {
            text.Append(pair.Key).Append('=').Append(UrlEncode(pair.Value)).Append('&');
        }
        text.Append("app_key=").Append(appKey);
        return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text.ToString())));
    }

    // PHP urlencode: letters, digits and -_. stay, a space becomes +, every other UTF-8 byte %XX.
    static string UrlEncode(string value)
    {
        StringBuilder text = new StringBuilder();
        foreach (byte b in Encoding.UTF8.GetBytes(value))
        {
            char c = (char)b;
            if (char.IsAsciiLetterOrDigit(c) || c == '-' || c == '_' || c == '.') text.Append(c);
            else if (c == ' ') text.Append('+');
            else text.Append('%').Append(b.ToString("X2"));
        }
        return text.ToString();
    }

    // espeak-ng speaks the text (Mandarin) into a WAV, sox turns it into 16 kHz 16-bit mono little-endian raw PCM.
    static byte[] Speak(string text)
    {
        string wav = Path.Combine(Path.GetTempPath(), "ai-tts-" + Guid.NewGuid().ToString("N") + ".wav");
        try
        {
            Run("espeak-ng", text, "-v", "cmn", "--stdin", "-w", wav);
            return Run("sox", null, wav, "-t", "raw", "-r", "16000", "-e", "signed-integer", "-b", "16", "-c", "1", "-L", "-");
        }
        finally
        {
            File.Delete(wav);
        }
    }

    static byte[] Run(string program, string input, params string[] args)
    {
        ProcessStartInfo start = new ProcessStartInfo(program) { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
        foreach (string arg in args) start.ArgumentList.Add(arg);
        using (Process process = Process.Start(start))
        {
            if (input != null) process.StandardInput.Write(input);
            process.StandardInput.Close();
            MemoryStream output = new MemoryStream();
            process.StandardOutput.BaseStream.CopyTo(output);
            process.WaitForExit();
            if (process.ExitCode != 0) throw new IOException(program + " exited with " + process.ExitCode);
            return output.ToArray();
        }
    }

    static string Reply(int ret, string msg, Dictionary<string, object> data)
    {
        var reply = new Dictionary<string, object> { { "ret", ret }, { "msg", msg }, { "data", data ?? new Dictionary<string, object>() } };
        return JsonSerializer.Serialize(reply, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
    }
}
