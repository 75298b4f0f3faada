/*
 * Two serializable data holders: MyObject pairs a username with a nested MyNewObject that carries
 * an integer level.
 */
using UnityEngine;

namespace PriveRia
{
    [System.Serializable]
    public class MyObject
    {
        public string username;
        public MyNewObject newOjbect;
    }

    /// <summary>
    /// 测试用对象属性
    /// </summary>
    [System.Serializable]
    public class MyNewObject
    {
        public int level;
    }
}
