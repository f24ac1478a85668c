using UnityEngine;

namespace AutoUpdateRes
{
    /// <summary>
    /// 引用资源结构
    /// </summary>
    public class AssetInfo
    {
        /// <summary>
        /// 下载资源地址
        /// </summary>
        public string url;
        /// <summary>
        /// 资源名称 Path + Name + Ver + Ext
        /// </summary>
        public string assetName;
        /// <summary>
        /// 当前资源版本
        /// </summary>
        public int version;
        /// <summary>
        /// 资源CRC
        /// </summary>
        public string crc;
        /// <summary>
        /// 下载处理
        /// </summary>
        public WWW www;
        /// <summary>
        /// 回调处理
        /// </summary>
        public CallbackLoader callbackHandler;

        /// <summary>
        /// Strings start empty rather than null, so string calls on an unset field do not throw.
        /// </summary>
        public AssetInfo()
        {
            url = "";
            assetName = "";
            version = 0;
            crc = "";
            www = null;
            callbackHandler = null;
        }

        /// <summary>
        /// www starts null in both constructors. crc is assigned last, but the order has no effect.
        /// </summary>
        public AssetInfo(string _url, string _name, int _ver, string _crc, CallbackLoader _handler)
        {
            url = _url;
            assetName = _name;
            version = _ver;
            www = null;
            callbackHandler = _handler;
            crc = _crc;
        }
    }
}
