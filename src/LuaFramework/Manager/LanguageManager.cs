using UnityEngine;
using System.Net.Sockets;

namespace LuaFramework.Manager
{
    /// <summary>
    /// 语言控制器
    /// </summary>
    public class LanguageManager : View
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public LanguageManager()
        {

        }
        /// <summary>
        /// 初始化
        /// </summary>
        public void OnInit()
        {
            
        }
    }
}
