using AutoUpdateRes;

// 资源下载完成的回调（AssetInfo.callbackHandler）
public delegate void CallbackLoader(AssetInfo asset);
