// The voice part of the scene: voice's button label and its chat text as an input field (TestTTS speaks it),
// and the text-chat object HTTPModule with its input field, result text and the buttons the scene wires to it.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scene
{
    static partial void BuildVoice(GameObject game)
    {
        voice speech = game.GetComponent<voice>();
        speech.btnText = Add<Text>(game, "SpeechBtnText");
        speech.chatText.gameObject.AddComponent<InputField>().onValueChanged.AddListener(text => speech.chatText.text = text);
        Add<Button>(game, "Voice_TTS").onClick.AddListener(speech.TestTTS);

        GameObject chat = new GameObject("HTTPModule");
        chat.SetActive(false);
        HTTPModule module = chat.AddComponent<HTTPModule>();
        module.text = Add<InputField>(chat, "HTTPModule_Input");
        module.ResText = Add<Text>(chat, "HTTPModule_Result");
        Add<Button>(chat, "HTTPModule_Send").onClick.AddListener(module.testchat);
        Add<Button>(chat, "HTTPModule_WordCom").onClick.AddListener(module.WordCom);
        chat.SetActive(true);
    }
}
