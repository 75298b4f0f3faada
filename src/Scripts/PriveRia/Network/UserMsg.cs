/*
 * Serializable holders: UserMsg keeps a username and password, and TTSObject wraps an integer ret,
 * a msg string and a nested TTSData of format, speech and md5sum.
 */
using System;

namespace PriveRia
{
    [Serializable]
    /// <summary>
    /// 玩家登录帐号密码
    /// </summary>
    public class UserMsg
    {
        public string username;
        public string password;
    }

    [Serializable]
    /// <summary>
    /// 返回的文字合成数据对象
    /// </summary>
    public class TTSData
    {
        public int format;
        public string speech;
        public string md5sum;
    }

    [Serializable]
    /// <summary>
    /// 返回的文字合成返回对象
    /// </summary>
    public class TTSObject
    {
        public int ret;
        public string msg;
        public TTSData data;
    }
}
