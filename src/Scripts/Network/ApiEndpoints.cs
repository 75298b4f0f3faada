/*
 * Maps each Code request value to a relative URL path. The paths are PHP script names or paths
 * under face/, nlp/ and aai/ prefixes, held in one static dictionary that the static constructor
 * fills once, before the class is first used.
 */
using System.Collections.Generic;

/// <summary>
/// Http请求与URL映射类
/// </summary>
public class ApiEndpoints
{
    /// <summary>
    /// Public and not readonly, so any caller can add, replace or reassign entries. Reading it with
    /// the indexer throws KeyNotFoundException for a Code that has no entry.
    /// </summary>
    public static Dictionary<Code, string> Endpoints;

    static ApiEndpoints()
    {
        // Entry order has no effect on lookup, so listing Code10 before Code9 is harmless. A
        // repeated key would throw ArgumentException here, which surfaces as
        // TypeInitializationException on first use of the class.
        ApiEndpoints.Endpoints = new Dictionary<Code, string>()
        {
            {Code.Code1,  "setdeviceuser.php"},
            {Code.Code2,  "getdevice.php"},                      //获取设备
            {Code.Code3,  "devicelogin.php"},
            {Code.Code4,  "getdeviceuser.php"},                  //获取设备用户
            {Code.Code5,  "getdeviceplayer.php"},                //获取当前设备播放器
            {Code.Code6,  "playerlogin.php"},                    //玩家登录服务器
            {Code.Code7,  "registerplayer.php"},                 //绑定玩家
            {Code.Code8,  "registergame.php"},                   //绑定游戏
            {Code.Code10, "face/face_faceidentify"},             //多脸识别
            {Code.Code9,  "face/face_detectmultiface"},          //多脸检测
            {Code.Code11, "face/face_newperson"},                //新增人脸对象
            {Code.Code12, "face/face_addface"},                  //增加人脸图片
            {Code.Code16, "face/face_getinfo"},
            {Code.Code13, "face/face_delperson"},                //删除人脸对象
            {Code.Code14, "face/face_delface"},                  //人脸解绑
            {Code.Code15, "face/face_setinfo"},                  //属性更新
            {Code.Code17, "face/face_getgroupids"},              //获取所有group
            {Code.Code18, "face/face_getpersonids"},             //获取person列表
            {Code.Code19, "face/face_getfaceids"},               //获取person下face列表
            {Code.Code20, "face/face_getfaceinfo"},              //获取face属性信息
            {Code.Code21, "nlp/nlp_textchat"},                   //闲聊
            {Code.Code22, "nlp/nlp_wordcom"},                    //语义相似度
            {Code.Code23, "nlp/nlp_wordpos"},                    //词行标注
            {Code.Code24, "aai/aai_detectkeyword"},              //关键词检测
            {Code.Code25, "aai/aai_asr"},                        //语音识别
            {Code.Code26, "aai/aai_tts"},                        //文字合成语音
        };
    }

    /// <summary>
    /// An instance holds no state, because all data is static.
    /// </summary>
    public ApiEndpoints()
    {
    }
}
