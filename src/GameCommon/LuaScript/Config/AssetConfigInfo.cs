using System;
using UnityEngine;

namespace AutoUpdateRes
{
    /// <summary>
    /// 配置文本定位信息
    /// </summary>
    public class AssetConfigInfo
    {
        /// <summary>
        /// 文件名
        /// </summary>
        public string name;
        /// <summary>
        /// 内容对象
        /// </summary>
        public UnityEngine.Object data;
        /// <summary>
        /// 文件数据回调
        /// </summary>
        public CallbackConfig callHandler;
        /// <summary>
        /// 保存本地文件名称
        /// </summary>
        public string fileName;
        /// <summary>
		/// 构造函数
		/// </summary>
        public AssetConfigInfo(string _name, UnityEngine.Object _data, CallbackConfig _handler, string _fileName)
        {
            // Fields are stored as passed, with no null checks. data is the same Object reference
            // the caller holds, not a copy.
            name = _name;
            data = _data;
            callHandler = _handler;
            fileName = _fileName;
        }
    }
}
