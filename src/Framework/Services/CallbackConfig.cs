using AutoUpdateRes;

// 配置文本读取完成的回调（AssetConfigInfo.callHandler）
public delegate void CallbackConfig(AssetConfigInfo asset);
